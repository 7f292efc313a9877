namespace Zaldetor.Web.UI.Shared;

/// <summary>Download buffer sizes, in bytes.</summary>
public static class FileMaxSizes
{
    public const long MB10 = 10 * 1024 * 1024;
    public const long MB40 = 40 * 1024 * 1024;
    public const long MB80 = 80 * 1024 * 1024;
}

/*
 * Holds an uploaded file's size as a long and its type as a string.
 */
namespace Zaldetor.Web.UI.Commons.Client.Input;

public class MudBlazorFileUploadProperties
{
    public long Size { get; set; }
    public string Type { get; set; }
}

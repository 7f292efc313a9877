/*
 * A file carried in memory: name, content type, size and raw bytes.
 */
namespace Zaldetor.Web.UI.Shared.Model;

public class FileStreamDto
{
    public string FileName { get; set; }
    public string ContentType { get; set; }
    public long FileSize { get; set; }
    public byte[] Data { get; set; }
}

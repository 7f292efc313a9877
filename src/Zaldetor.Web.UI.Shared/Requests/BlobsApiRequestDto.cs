/*
 * A list of blob entries, as strings, sent in one request.
 */
namespace Zaldetor.Web.UI.Shared.Requests;

public class BlobsApiRequestDto
{
    public List<string> Blobs { get; set; }
}

/*
 * A stored blob's name, version ID and URI.
 */
namespace Zaldetor.Web.UI.Shared.Model;

public class BlobVersioned
{
    public string Name { get; set; }
    public string VersionId { get; set; }
    public string Uri { get; set; }
}

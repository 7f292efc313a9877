/*
 * Identifies one item by its own Id together with a ProjectId.
 */
namespace Zaldetor.Web.UI.Shared.Requests;

public class PINApiRequestDto
{
    public string ProjectId { get; set; }
    public string Id { get; set; }
}

/*
 * Identifies a project by ProjectId together with a ProjectOwnerId.
 */
namespace Zaldetor.Web.UI.Shared.Requests;

public class ProjectApiRequestDto
{
    public string ProjectId { get; set; }
    public string ProjectOwnerId { get; set; }
}

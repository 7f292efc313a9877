/*
 * An area part to create, together with the project owner's ID.
 */
using Zaldetor.Model.Projects;

namespace Zaldetor.Web.UI.Shared.Requests;

public class CreateProjectAreaPartApiRequestDto
{
    public ProjectAreaPart ProjectAreaPart { get; set; }
    public string ProjectOwnerId { get; set; }
}

/*
 * An access record sent together with the project it refers to.
 */
using Zaldetor.Model.Projects;

namespace Zaldetor.Web.UI.Shared.Requests;

public class CreateProjectPmAccessApiRequestDto
{
    public ProjectPMAccess ProjectPmAccess { get; set; }
    public Project Project { get; set; }
}

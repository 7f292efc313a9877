/*
 * Bundles a ProjectOwnerInterestApplication, one ProjectPMAccess as ProgramManager, a
 * ProjectPMAccess list as CoProgramManager, and a host URL.
 */
using Zaldetor.Model.Applications.Interest;
using Zaldetor.Model.Projects;

namespace Zaldetor.Web.UI.Shared.Requests;

public class SubmitPIAFApiRequestDto
{
    public ProjectOwnerInterestApplication ProjectInterestApp { get; set; }
    public ProjectPMAccess ProgramManager { get; set; }
    public List<ProjectPMAccess> CoProgramManager { get; set; }
    public string HostUrl { get; set; }
}

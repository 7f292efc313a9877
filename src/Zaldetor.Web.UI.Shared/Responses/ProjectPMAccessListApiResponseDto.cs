/*
 * Carries a ProjectPMAccess list as ProjectPmAccesses, null until assigned, with the inherited
 * error fields.
 */
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Model.Projects;

namespace Zaldetor.Web.UI.Shared.Responses;

public class ProjectPMAccessListApiResponseDto : ApiResponseDto
{
    public List<ProjectPMAccess> ProjectPmAccesses { get; set; }
}

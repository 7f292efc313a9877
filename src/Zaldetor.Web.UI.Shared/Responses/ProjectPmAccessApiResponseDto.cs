/*
 * Wraps one ProjectPMAccess as ProjectPmAccess, plus the inherited error fields.
 */
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Model.Projects;

namespace Zaldetor.Web.UI.Shared.Responses;

public class ProjectPmAccessApiResponseDto : ApiResponseDto
{
    public ProjectPMAccess ProjectPmAccess { get; set; }
}

/*
 * Carries a ProjectAreaPart list, null until assigned, with the inherited error fields.
 */
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Model.Projects;

namespace Zaldetor.Web.UI.Shared.Responses;

public class ProjectAreaPartsApiResponseDto : ApiResponseDto
{
    public List<ProjectAreaPart> ProjectAreaParts { get; set; }
}

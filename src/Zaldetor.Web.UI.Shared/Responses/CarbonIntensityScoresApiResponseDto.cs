/*
 * Carries a CarbonIntensityScore list, null until assigned, with no TotalCount field.
 */
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Model.Models.Projects.PDRP;

namespace Zaldetor.Web.UI.Shared.Responses;

public class CarbonIntensityScoresApiResponseDto : ApiResponseDto
{
    public List<CarbonIntensityScore> CarbonIntensityScores { get; set; }
}

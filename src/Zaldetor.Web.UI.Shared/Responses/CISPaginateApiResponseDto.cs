/*
 * Holds a CarbonIntensityScore list and a separately set TotalCount, plus the inherited error
 * fields.
 */
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Model.Models.Projects.PDRP;

namespace Zaldetor.Web.UI.Shared.Responses;

public class CISPaginateApiResponseDto : ApiResponseDto
{
    public List<CarbonIntensityScore> CarbonIntensityScores { get; set; }
    public int TotalCount { get; set; }
}

/*
 * Holds a ProjectPeriod list and a TotalCount that nothing here ties to the list's length.
 */
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Model.ProjectPeriods;

namespace Zaldetor.Web.UI.Shared.Responses.ProjectResPeriod;

public class ProjectPeriodsShortPaginateApiResponseDto : ApiResponseDto
{
    public List<ProjectPeriod> ProjectPeriods { get; set; }
    public int TotalCount { get; set; }
}

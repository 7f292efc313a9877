/*
 * Wraps one ProjectPeriod alongside the inherited ErrorCode and Message.
 */
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Model.ProjectPeriods;

namespace Zaldetor.Web.UI.Shared.Responses;

public class ProjectPeriodApiResponseDto : ApiResponseDto
{
    public ProjectPeriod ProjectPeriod { get; set; }
}

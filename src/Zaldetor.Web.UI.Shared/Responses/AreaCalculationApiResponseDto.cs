/*
 * Wraps one AreaCalculation; success is read from the inherited ErrorCode being empty.
 */
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Model.AreaCalculations;

namespace Zaldetor.Web.UI.Shared.Responses;

public class AreaCalculationApiResponseDto : ApiResponseDto
{
    public AreaCalculation AreaCalculation { get; set; }
}

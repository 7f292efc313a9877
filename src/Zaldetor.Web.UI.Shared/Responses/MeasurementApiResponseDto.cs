/*
 * Wraps one Measurement alongside the inherited ErrorCode and Message.
 */
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Model.Measurements;

namespace Zaldetor.Web.UI.Shared.Responses;

public class MeasurementApiResponseDto : ApiResponseDto
{
    public Measurement Measurement { get; set; }
}

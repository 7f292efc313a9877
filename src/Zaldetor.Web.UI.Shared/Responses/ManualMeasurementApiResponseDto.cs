/*
 * Wraps one Measurement under the name ManualMeasurement, plus the inherited error fields.
 */
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Model.Measurements;

namespace Zaldetor.Web.UI.Shared.Responses;

public class ManualMeasurementApiResponseDto : ApiResponseDto
{
    public Measurement ManualMeasurement { get; set; }
}

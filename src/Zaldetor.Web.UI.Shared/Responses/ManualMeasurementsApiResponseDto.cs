/*
 * ManualMeasurements is a Measurement list that starts empty rather than null.
 */
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Model.Measurements;

namespace Zaldetor.Web.UI.Shared.Responses;

public class ManualMeasurementsApiResponseDto : ApiResponseDto
{
    public List<Measurement> ManualMeasurements { get; set; } = new();
}

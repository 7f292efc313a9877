/*
 * Wraps one measurement record.
 */
using Zaldetor.Model.Measurements;

namespace Zaldetor.Web.UI.Shared.Requests.Measurement;

public class MeasurementApiRequestDto
{
    /// <summary>
    /// Fully qualified because the bare name Measurement would resolve to this request namespace.
    /// </summary>
    public Zaldetor.Model.Measurements.Measurement Measurement { get; set; }
}

/*
 * Names a measurement and a field, with a manual flag and the parts to download.
 */
using Zaldetor.Model.Measurements;

namespace Zaldetor.Web.UI.Shared.Requests.Measurement;

public class DownloadMeasurementDataApiRequestDto
{
    public string Id { get; set; }
    public string FieldName { get; set; }
    public bool IsManual { get; set; }
    public List<MeasurementPart> Parts { get; set; }
}

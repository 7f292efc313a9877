/*
 * Bundles a GammaDetector, a DetectorMaintenanceRecord and a MinsUnitId string, each null until
 * assigned.
 */
using Zaldetor.Model.MinsUnit.Detectors;

namespace Zaldetor.Web.UI.Shared.Requests;

public class SaveDetectorApiRequestDto
{
    public GammaDetector Detector { get; set; }
    public DetectorMaintenanceRecord DetectorMaintenance { get; set; }
    public string MinsUnitId { get; set; }
}

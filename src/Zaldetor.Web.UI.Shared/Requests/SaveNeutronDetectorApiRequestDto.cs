/*
 * Bundles a NeutronDetector, a NeutronDetectorMaintenanceRecord and a MinsUnitId string, each null
 * until assigned.
 */
using Zaldetor.Model.MinsUnit.Neutrons;

namespace Zaldetor.Web.UI.Shared.Requests;

public class SaveNeutronDetectorApiRequestDto
{
    public NeutronDetector NeutronDetector { get; set; }
    public NeutronDetectorMaintenanceRecord NeutronDetectorMaintenance { get; set; }
    public string MinsUnitId { get; set; }
}

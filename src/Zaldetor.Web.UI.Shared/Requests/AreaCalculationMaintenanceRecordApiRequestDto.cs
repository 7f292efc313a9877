/*
 * Sends an area calculation maintenance record together with its unit name, a host URL and an
 * enable flag.
 */
using Zaldetor.Model.AreaCalculations;

namespace Zaldetor.Web.UI.Shared.Requests;

public class AreaCalculationMaintenanceRecordApiRequestDto
{
    public AreaCalculationMaintenanceRecord AreaCalculationMaintenance { get; set; }
    public string MinsUnitName { get; set; }
    public string HostUrl { get; set; }
    public bool IsEnable { get; set; }
}

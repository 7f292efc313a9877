/*
 * A GPS maintenance record sent with its unit name, a host URL and an enable flag.
 */
using Zaldetor.Model.MinsUnit.GPSs;

namespace Zaldetor.Web.UI.Shared.Requests;

public class GPSMaintenanceRecordApiRequestDto
{
    public GPSMaintenanceRecord GpsMaintenance { get; set; }
    public string MinsUnitName { get; set; }
    public string HostUrl { get; set; }
    public bool IsEnable { get; set; }
}

/*
 * A MinsUnit maintenance record sent with the unit name, a host URL and an enable flag.
 */
using Zaldetor.Model.MinsUnit;

namespace Zaldetor.Web.UI.Shared.Requests;

public class MinsUnitMaintenanceRecordApiRequestDto
{
    public MinsUnitMaintenanceRecord MinsUnitRecord { get; set; }
    public string MinsUnitName { get; set; }
    public string HostUrl { get; set; }
    public bool IsEnable { get; set; }
}

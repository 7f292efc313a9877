/*
 * Pairs a MinsUnit with a MinsUnitMaintenanceRecord; no separate unit id is carried.
 */
using Zaldetor.Model.MinsUnit;

namespace Zaldetor.Web.UI.Shared.Requests;

public class SaveMinsUnitApiRequestDto
{
    public MinsUnit MinsUnit { get; set; }
    public MinsUnitMaintenanceRecord MinsUnitMaintenance { get; set; }
}

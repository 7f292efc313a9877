/*
 * Bundles one NeutronGeneratorMaintenanceRecord with a unit name, a host URL and an IsEnable flag;
 * nothing here validates them.
 */
using Zaldetor.Model.MinsUnit.Neutrons;

namespace Zaldetor.Web.UI.Shared.Requests;

public class NeutronGeneratorMaintenanceRecordApiRequestDto
{
    public NeutronGeneratorMaintenanceRecord NeutronGeneratorMaintenance { get; set; }
    public string MinsUnitName { get; set; }
    public string HostUrl { get; set; }
    public bool IsEnable { get; set; }
}

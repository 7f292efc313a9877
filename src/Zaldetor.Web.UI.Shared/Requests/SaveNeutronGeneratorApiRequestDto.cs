/*
 * Bundles a NeutronGenerator, a NeutronGeneratorMaintenanceRecord and a MinsUnitId string, each
 * null until assigned.
 */
using Zaldetor.Model.MinsUnit.Neutrons;

namespace Zaldetor.Web.UI.Shared.Requests;

public class SaveNeutronGeneratorApiRequestDto
{
    public NeutronGenerator NeutronGenerator { get; set; }
    public NeutronGeneratorMaintenanceRecord NeutronGeneratorMaintenance { get; set; }
    public string MinsUnitId { get; set; }
}

/*
 * Bundles a Formula, a FormulaMaintenanceRecord and a MinsUnitId string.
 */
using Zaldetor.Model.Formulas;

namespace Zaldetor.Web.UI.Shared.Requests;

public class SaveFormulaApiRequestDto
{
    public Formula Formula { get; set; }
    public FormulaMaintenanceRecord FormulaMaintenance { get; set; }
    public string MinsUnitId { get; set; }
}

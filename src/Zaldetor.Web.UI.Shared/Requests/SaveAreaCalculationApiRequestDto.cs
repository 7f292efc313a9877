/*
 * Bundles an AreaCalculation, an AreaCalculationMaintenanceRecord and a MinsUnitId string; none is
 * initialized, so each starts null.
 */
using Zaldetor.Model.AreaCalculations;

namespace Zaldetor.Web.UI.Shared.Requests;

public class SaveAreaCalculationApiRequestDto
{
    public AreaCalculation AreaCalculation { get; set; }
    public AreaCalculationMaintenanceRecord AreaCalculationMaintenance { get; set; }
    public string MinsUnitId { get; set; }
}

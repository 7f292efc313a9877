/*
 * References a MinsUnit by MinsUnitId alone.
 */
namespace Zaldetor.Model.Projects.PDRP;

public class MeasurementMinsUnit
{
    public string MinsUnitId { get; set; }
}

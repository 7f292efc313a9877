/*
 * History query for one MinsUnit ID, filtered by area elements, detector IDs and formula elements.
 */
namespace Zaldetor.Web.UI.Shared.Requests;

public class CalibrationHistoriesApiRequestDto
{
    public string MinsUnitId { get; set; }
    public List<string> AreaElements { get; set; }
    public List<string> DetectorIds { get; set; }
    public List<string> FormulaElements { get; set; }
}

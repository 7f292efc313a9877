/*
 * Carries a FormulaMaintenanceRecord list, null until assigned, with the inherited error fields.
 */
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Model.Formulas;

namespace Zaldetor.Web.UI.Shared.Responses;

public class FormulaMaintenancesApiResponseDto : ApiResponseDto
{
    public List<FormulaMaintenanceRecord> FormulaMaintenances { get; set; }
}

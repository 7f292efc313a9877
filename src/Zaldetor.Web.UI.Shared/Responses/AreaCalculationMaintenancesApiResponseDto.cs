/*
 * Carries a list of AreaCalculationMaintenanceRecord entries, null until assigned, plus the
 * inherited error fields.
 */
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Model.AreaCalculations;

namespace Zaldetor.Web.UI.Shared.Responses;

public class AreaCalculationMaintenancesApiResponseDto : ApiResponseDto
{
    public List<AreaCalculationMaintenanceRecord> AreaCalculationMaintenances { get; set; }
}

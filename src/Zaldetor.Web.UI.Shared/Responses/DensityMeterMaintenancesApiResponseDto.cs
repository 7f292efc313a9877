/*
 * Carries MinsUnitMaintenanceRecord entries under the name DensityMeterMaintenances, null until
 * assigned, plus the inherited error fields.
 */
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Model.MinsUnit;

namespace Zaldetor.Web.UI.Shared.Responses;

public class DensityMeterMaintenancesApiResponseDto : ApiResponseDto
{
    public List<MinsUnitMaintenanceRecord> DensityMeterMaintenances { get; set; }
}

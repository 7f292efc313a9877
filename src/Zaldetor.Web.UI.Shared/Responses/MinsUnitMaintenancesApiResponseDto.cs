/*
 * Carries a MinsUnitMaintenanceRecord list, null until assigned, with the inherited error fields.
 */
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Model.MinsUnit;

namespace Zaldetor.Web.UI.Shared.Responses;

public class MinsUnitMaintenancesApiResponseDto : ApiResponseDto
{
    public List<MinsUnitMaintenanceRecord> MinsUnitMaintenances { get; set; }
}

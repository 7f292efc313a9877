/*
 * Carries a NeutronDetectorMaintenanceRecord list, null until assigned, plus the inherited
 * ErrorCode and Message.
 */
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Model.MinsUnit.Neutrons;

namespace Zaldetor.Web.UI.Shared.Responses;

public class NeutronDetectorMaintenancesApiResponseDto : ApiResponseDto
{
    public List<NeutronDetectorMaintenanceRecord> NeutronDetectorMaintenances { get; set; }
}

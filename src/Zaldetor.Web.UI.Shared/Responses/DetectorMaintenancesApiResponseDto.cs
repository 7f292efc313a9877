/*
 * Carries a DetectorMaintenanceRecord list, null until assigned, plus the inherited error fields.
 */
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Model.MinsUnit.Detectors;

namespace Zaldetor.Web.UI.Shared.Responses;

public class DetectorMaintenancesApiResponseDto : ApiResponseDto
{
    public List<DetectorMaintenanceRecord> DetectorMaintenances { get; set; }
}

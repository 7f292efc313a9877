/*
 * Carries a GPSMaintenanceRecord list, null until assigned, with the inherited error fields.
 */
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Model.MinsUnit.GPSs;

namespace Zaldetor.Web.UI.Shared.Responses;

public class GpsMaintenancesApiResponseDto : ApiResponseDto
{
    public List<GPSMaintenanceRecord> GpsMaintenances { get; set; }
}

/*
 * Carries a CalibrationCertificateMaintenanceRecord list, null until assigned, with the inherited
 * ErrorCode and Message.
 */
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Model.MinsUnit.CalibrationCertificates;

namespace Zaldetor.Web.UI.Shared.Responses;

public class CalibrationMaintenancesApiResponseDto : ApiResponseDto
{
    public List<CalibrationCertificateMaintenanceRecord> CalibrationMaintenances { get; set; }
}

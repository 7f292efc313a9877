/*
 * Holds a CalibrationCertificate list and a CalibrationCertificateMaintenanceRecord list side by
 * side, both null until assigned.
 */
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Model.MinsUnit.CalibrationCertificates;

namespace Zaldetor.Web.UI.Shared.Responses;

public class CalibrationsMaintenanceApiResponseDto : ApiResponseDto
{
    public List<CalibrationCertificate> Calibrations { get; set; }
    public List<CalibrationCertificateMaintenanceRecord> CalibrationMaintenances { get; set; }
}

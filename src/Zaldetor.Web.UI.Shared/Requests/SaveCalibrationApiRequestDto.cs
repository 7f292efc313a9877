/*
 * Bundles a CalibrationCertificate, a CalibrationCertificateMaintenanceRecord and a MinsUnitId
 * string, each null until assigned.
 */
using Zaldetor.Model.MinsUnit.CalibrationCertificates;

namespace Zaldetor.Web.UI.Shared.Requests;

public class SaveCalibrationApiRequestDto
{
    public CalibrationCertificate Calibration { get; set; }
    public CalibrationCertificateMaintenanceRecord CalibrationMaintenance { get; set; }
    public string MinsUnitId { get; set; }
}

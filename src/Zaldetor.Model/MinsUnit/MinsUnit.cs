/*
 * A unit record bundling its calibration certificate, detectors, area calculations and formulas;
 * the lists start empty and the certificate starts as a blank object, so none is null on
 * construction.
 */
using Zaldetor.Model.AreaCalculations;
using Zaldetor.Model.Formulas;
using Zaldetor.Model.MinsUnit.CalibrationCertificates;
using Zaldetor.Model.MinsUnit.Detectors;

namespace Zaldetor.Model.MinsUnit;

public class MinsUnit
{
    public string Id { get; set; }
    public string Name { get; set; }
    public string SerialNumber { get; set; }
    public bool IsActive { get; set; }
    public CalibrationCertificate CalibrationCertificate { get; set; } = new();
    public List<GammaDetector> Detectors { get; set; } = new();
    public List<AreaCalculation> AreaCalculations { get; set; } = new();
    public List<Formula> Formulas { get; set; } = new();
}

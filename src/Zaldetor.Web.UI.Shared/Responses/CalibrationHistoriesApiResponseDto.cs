/*
 * Gathers maintenance record lists of six kinds (unit, detector, area, formula, GPS and neutron
 * detector) in one response; each list is null until assigned, and success is read from the
 * inherited ErrorCode.
 */
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Model.MinsUnit;
using Zaldetor.Model.MinsUnit.Detectors;
using Zaldetor.Model.AreaCalculations;
using Zaldetor.Model.Formulas;
using Zaldetor.Model.MinsUnit.GPSs;
using Zaldetor.Model.MinsUnit.Neutrons;

namespace Zaldetor.Web.UI.Shared.Responses;

public class CalibrationHistoriesApiResponseDto : ApiResponseDto
{
    public List<MinsUnitMaintenanceRecord> MinsUnits { get; set; }
    public List<DetectorMaintenanceRecord> Detectors { get; set; }
    public List<AreaCalculationMaintenanceRecord> Areas { get; set; }
    public List<FormulaMaintenanceRecord> Formulas { get; set; }
    public List<GPSMaintenanceRecord> GPSRecords { get; set; }
    /// <summary>
    /// Holds NeutronDetectorMaintenanceRecord entries; this response has no list for
    /// NeutronGeneratorMaintenanceRecord.
    /// </summary>
    public List<NeutronDetectorMaintenanceRecord> Neutrons { get; set; }
}

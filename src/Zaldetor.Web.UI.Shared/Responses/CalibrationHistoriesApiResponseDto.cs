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
    public List<MinsUnit> MinsUnits { get; set; }
    public List<GammaDetector> Detectors { get; set; }
    public List<AreaCalculation> Areas { get; set; }
    public List<Formula> Formulas { get; set; }
    public List<GPS> GPSRecords { get; set; }
    public List<NeutronDetector> Neutrons { get; set; }
}

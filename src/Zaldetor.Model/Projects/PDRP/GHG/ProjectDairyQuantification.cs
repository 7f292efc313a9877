using System.Globalization;
using Zaldetor.Model.CFT.Dairys;

namespace Zaldetor.Model.Projects.PDRP.GHG;

public class ProjectDairyQuantification
{
    public List<DairyGhg> Ghg { get; set; } = new();

    /// <summary>Each assessment covers one year of the farm's herd.</summary>
    public double AverageAnnualEmissions() => Ghg.Count == 0 ? 0 : Ghg.Sum(g => g.DairyResult.total_emissions.Sum(e => Convert.ToDouble(e.total_CO2e, CultureInfo.InvariantCulture))) / Ghg.Count;
}

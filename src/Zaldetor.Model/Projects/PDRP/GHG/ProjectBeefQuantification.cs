using System.Globalization;
using Zaldetor.Model.CFT.Beefs;

namespace Zaldetor.Model.Projects.PDRP.GHG;

public class ProjectBeefQuantification
{
    public List<BeefGhg> Ghg { get; set; } = new();

    /// <summary>Each assessment covers one year of the farm's herd.</summary>
    public double AverageAnnualEmissions() => Ghg.Count == 0 ? 0 : Ghg.Sum(g => g.BeefResult.total_emissions.Sum(e => Convert.ToDouble(e.total_CO2e, CultureInfo.InvariantCulture))) / Ghg.Count;
}

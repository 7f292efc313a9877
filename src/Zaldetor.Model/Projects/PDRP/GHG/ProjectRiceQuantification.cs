/*
 * Project rice emissions averaged per distinct harvest year.
 */
using Zaldetor.Model.CFT.Rices;

namespace Zaldetor.Model.Projects.PDRP.GHG;

public class ProjectRiceQuantification
{
    public List<RiceGhg> Ghg { get; set; } = new();

    /// <summary>
    /// Two assessments that share one harvesting_year count as a single year, so 40 and 20 give 60.
    /// </summary>
    public double AverageAnnualEmissions() => Ghg.Count == 0 ? 0
        : Ghg.Sum(g => g.RiceResult.total_emissions.Sum(e => e.total_CO2e)) / Ghg.Select(g => g.RiceData.crop.harvesting_year).Distinct().Count();
}

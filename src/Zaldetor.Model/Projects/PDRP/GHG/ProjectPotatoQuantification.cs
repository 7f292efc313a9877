/*
 * Project potato emissions averaged per distinct harvest year.
 */
using Zaldetor.Model.CFT.Potatos;

namespace Zaldetor.Model.Projects.PDRP.GHG;

public class ProjectPotatoQuantification
{
    public List<PotatoGhg> Ghg { get; set; } = new();

    /// <summary>
    /// The empty check comes first because with no assessments the distinct-year count would be 0.
    /// </summary>
    public double AverageAnnualEmissions() => Ghg.Count == 0 ? 0
        : Ghg.Sum(g => g.PotatoResult.total_emissions.Sum(e => e.total_CO2e)) / Ghg.Select(g => g.PotatoData.crop.harvesting_year).Distinct().Count();
}

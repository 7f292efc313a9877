/*
 * Project other-livestock emissions averaged per distinct reporting year.
 */
using System.Globalization;
using Zaldetor.Model.CFT.OtherLivestock;

namespace Zaldetor.Model.Projects.PDRP.GHG;

public class ProjectOtherLivestockQuantification
{
    public List<OtherLivestockGhg> Ghg { get; set; } = new();

    /// <summary>
    /// Parsed totals are divided by the number of distinct general.reporting_year values; an empty
    /// list returns 0 rather than dividing by zero.
    /// </summary>
    public double AverageAnnualEmissions() => Ghg.Count == 0 ? 0 : Ghg.Sum(g => g.OtherLivestockResult.total_emissions.Sum(e => Convert.ToDouble(e.total_CO2e, CultureInfo.InvariantCulture))) / Ghg.Select(g => g.OtherLivestockData.general.reporting_year).Distinct().Count();
}

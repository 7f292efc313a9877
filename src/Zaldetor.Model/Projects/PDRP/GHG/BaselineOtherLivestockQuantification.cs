/*
 * Baseline other-livestock emissions from an averaged set or three yearly sets of assessments.
 */
using System.Globalization;
using Zaldetor.Model.CFT.OtherLivestock;

namespace Zaldetor.Model.Projects.PDRP.GHG;

public class BaselineOtherLivestockQuantification
{
    public bool UseAverage { get; set; }
    public List<OtherLivestockGhg> AverageGhg { get; set; } = new();
    public List<OtherLivestockGhg> Year1 { get; set; } = new();
    public List<OtherLivestockGhg> Year2 { get; set; } = new();
    public List<OtherLivestockGhg> Year3 { get; set; } = new();

    /// <summary>
    /// When UseAverage is false the divisor stays 3 whatever each year holds, so a year with no
    /// assessments contributes 0 to the mean.
    /// </summary>
    public double AnnualEmissions() => UseAverage ? Emissions(AverageGhg) : (Emissions(Year1) + Emissions(Year2) + Emissions(Year3)) / 3;

    private static double Emissions(List<OtherLivestockGhg> ghgs) => ghgs.Sum(g => g.OtherLivestockResult.total_emissions.Sum(e => Convert.ToDouble(e.total_CO2e, CultureInfo.InvariantCulture)));
}

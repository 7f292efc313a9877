/*
 * Baseline rice emissions from an averaged set or three yearly sets of assessments.
 */
using Zaldetor.Model.CFT.Rices;

namespace Zaldetor.Model.Projects.PDRP.GHG;

public class BaselineRiceQuantification
{
    public bool UseAverage { get; set; }
    public List<RiceGhg> AverageGhg { get; set; } = new();
    public List<RiceGhg> Year1 { get; set; } = new();
    public List<RiceGhg> Year2 { get; set; } = new();
    public List<RiceGhg> Year3 { get; set; } = new();

    /// <summary>
    /// UseAverage picks the averaged set's total; otherwise year totals of 30, 60 and 90 give 60.
    /// </summary>
    public double AnnualEmissions() => UseAverage ? Emissions(AverageGhg) : (Emissions(Year1) + Emissions(Year2) + Emissions(Year3)) / 3;

    private static double Emissions(List<RiceGhg> ghgs) => ghgs.Sum(g => g.RiceResult.total_emissions.Sum(e => e.total_CO2e));
}

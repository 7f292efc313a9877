/*
 * Baseline dairy emissions, selected by the same rule as the beef baseline.
 */
using System.Globalization;
using Zaldetor.Model.CFT.Dairys;

namespace Zaldetor.Model.Projects.PDRP.GHG;

public class BaselineDairyQuantification
{
    public bool UseAverage { get; set; }
    public List<DairyGhg> AverageGhg { get; set; } = new();
    public List<DairyGhg> Year1 { get; set; } = new();
    public List<DairyGhg> Year2 { get; set; } = new();
    public List<DairyGhg> Year3 { get; set; } = new();

    public double AnnualEmissions() => UseAverage ? Emissions(AverageGhg) : (Emissions(Year1) + Emissions(Year2) + Emissions(Year3)) / 3;

    /// <summary>
    /// total_CO2e is a string here, read with the invariant culture so the decimal separator is
    /// always a dot.
    /// </summary>
    private static double Emissions(List<DairyGhg> ghgs) => ghgs.Sum(g => g.DairyResult.total_emissions.Sum(e => Convert.ToDouble(e.total_CO2e, CultureInfo.InvariantCulture)));
}

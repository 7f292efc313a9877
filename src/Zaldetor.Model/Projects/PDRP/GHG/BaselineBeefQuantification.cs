/*
 * Baseline beef emissions from either an averaged set or three yearly sets of assessments.
 */
using System.Globalization;
using Zaldetor.Model.CFT.Beefs;

namespace Zaldetor.Model.Projects.PDRP.GHG;

public class BaselineBeefQuantification
{
    public bool UseAverage { get; set; }
    public List<BeefGhg> AverageGhg { get; set; } = new();
    public List<BeefGhg> Year1 { get; set; } = new();
    public List<BeefGhg> Year2 { get; set; } = new();
    public List<BeefGhg> Year3 { get; set; } = new();

    public double AnnualEmissions() => UseAverage ? Emissions(AverageGhg) : (Emissions(Year1) + Emissions(Year2) + Emissions(Year3)) / 3;

    /// <summary>
    /// Parses each total_CO2e string with the invariant culture; a null string counts as 0, and
    /// non-numeric text throws FormatException.
    /// </summary>
    private static double Emissions(List<BeefGhg> ghgs) => ghgs.Sum(g => g.BeefResult.total_emissions.Sum(e => Convert.ToDouble(e.total_CO2e, CultureInfo.InvariantCulture)));
}

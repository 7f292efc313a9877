/*
 * Baseline potato emissions from an averaged set or three yearly sets.
 */
using Zaldetor.Model.CFT.Potatos;

namespace Zaldetor.Model.Projects.PDRP.GHG;

public class BaselinePotatoQuantification
{
    public bool UseAverage { get; set; }
    public List<PotatoGhg> AverageGhg { get; set; } = new();
    public List<PotatoGhg> Year1 { get; set; } = new();
    public List<PotatoGhg> Year2 { get; set; } = new();
    public List<PotatoGhg> Year3 { get; set; } = new();

    public double AnnualEmissions() => UseAverage ? Emissions(AverageGhg) : (Emissions(Year1) + Emissions(Year2) + Emissions(Year3)) / 3;

    /// <summary>
    /// total_CO2e is already numeric, so it is summed directly; an empty list sums to 0.
    /// </summary>
    private static double Emissions(List<PotatoGhg> ghgs) => ghgs.Sum(g => g.PotatoResult.total_emissions.Sum(e => e.total_CO2e));
}

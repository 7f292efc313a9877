/*
 * Baseline crop emissions, taken from the averaged set or from the mean of three years.
 */
using Zaldetor.Model.CFT.Crops;

namespace Zaldetor.Model.Projects.PDRP.GHG;

public class BaselineCropQuantification
{
    public bool UseAverage { get; set; }
    public List<CropGhg> AverageGhg { get; set; } = new();
    public List<CropGhg> Year1 { get; set; } = new();
    public List<CropGhg> Year2 { get; set; } = new();
    public List<CropGhg> Year3 { get; set; } = new();

    /// <summary>
    /// Year totals of 90 and 120 with an empty Year3 give (90+120+0)/3 = 70; with UseAverage, the
    /// averaged set's sum is returned undivided.
    /// </summary>
    public double AnnualEmissions() => UseAverage ? Emissions(AverageGhg) : (Emissions(Year1) + Emissions(Year2) + Emissions(Year3)) / 3;

    private static double Emissions(List<CropGhg> ghgs) => ghgs.Sum(g => g.CropResult.total_emissions.Sum(e => e.total_CO2e));
}

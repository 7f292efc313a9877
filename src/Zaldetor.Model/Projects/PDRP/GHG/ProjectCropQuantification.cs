/*
 * Project crop emissions per distinct harvest year.
 */
using Zaldetor.Model.CFT.Crops;

namespace Zaldetor.Model.Projects.PDRP.GHG;

public class ProjectCropQuantification
{
    public List<CropGhg> Ghg { get; set; } = new();

    /// <summary>
    /// Totals of 10, 20 and 30 across two distinct harvesting years give 60/2 = 30; an empty list
    /// gives 0.
    /// </summary>
    public double AverageAnnualEmissions() => Ghg.Count == 0 ? 0
        : Ghg.Sum(g => g.CropResult.total_emissions.Sum(e => e.total_CO2e)) / Ghg.Select(g => g.CropData.crop.harvesting_year).Distinct().Count();
}

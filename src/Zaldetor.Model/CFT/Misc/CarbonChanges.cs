/*
 * One land change: land use, tillage and inputs as from/to pairs, with the year of change and an
 * allocation.
 */
namespace Zaldetor.Model.CFT.Misc;

public class CarbonChanges
{
    public LandManagementCommon land_use { get; set; } = new();
    public LandManagementCommon tillage { get; set; } = new();
    public LandManagementCommon inputs { get; set; } = new();
    public int year_of_change { get; set; }
    public int allocation { get; set; }
}

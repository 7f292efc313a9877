/*
 * Land management as a list of carbon changes, empty by default.
 */
namespace Zaldetor.Model.CFT.Misc;

public class LandManagement
{
    public List<CarbonChanges> carbon_changes { get; set; } = new();
}

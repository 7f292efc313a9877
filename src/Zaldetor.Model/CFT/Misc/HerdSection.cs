/*
 * One phase of a herd. Counts of present, sold and purchased animals are ints, and their weights
 * are Common quantities.
 */
namespace Zaldetor.Model.CFT.Misc;

public class HerdSection
{
    public string phase { get; set; }
    public int animals { get; set; }
    public Common live_weight { get; set; } = new();
    public int sold_animals { get; set; }
    public Common sold_weight { get; set; } = new();
    public int purchased_animals { get; set; }
    public Common purchased_weight { get; set; } = new();
}

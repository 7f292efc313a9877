/*
 * Crop summary: the GhgResults total list plus soil carbon, fuel use, and per-area and per-product
 * lists.
 */
namespace Zaldetor.Model.CFT.Misc;

public class Summary : GhgResults
{
    public string soil_organic_carbon { get; set; }
    public string machinery_fuel_usage { get; set; }
    public List<string> emissions_per_area { get; set; } = new();
    public List<string> emissions_per_product { get; set; } = new();
}

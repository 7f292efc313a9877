/*
 * The crop in a crop assessment: type, year, field size, soil, product and residue quantities,
 * seed amount and an int irrigation calculation type. Field size keeps its unit as an int.
 */
using Zaldetor.Model.CFT.Misc;

namespace Zaldetor.Model.CFT.Crops;

public class Crop
{
    public string type { get; set; }
    public int harvesting_year { get; set; }
    public string feed_type { get; set; }
    public FieldSize field_size { get; set; } = new();
    public Soil soil { get; set; } = new();
    public Common product_fresh { get; set; } = new();
    public Common product_finished { get; set; } = new();
    public Residue residue { get; set; } = new();
    public Common seed_amount { get; set; } = new();
    public int irrigation_calculation_type { get; set; }
    public string notes { get; set; }
}

/*
 * Waste water output and oxygen demand as quantities, with int demand and treatment types, and
 * notes.
 */
namespace Zaldetor.Model.CFT.Misc;

public class WasteWater
{
    public Common waste_water_production { get; set; } = new();
    public Common oxygen_demand { get; set; } = new();
    public int oxygen_demand_type { get; set; }
    public int water_treatment_type { get; set; }
    public string notes { get; set; }
}

/*
 * One irrigation entry: int method, power source, water source and allocation, with pumping depth,
 * distance and water added as quantities.
 */
namespace Zaldetor.Model.CFT.Misc;

public class Irrigation
{
    public int method { get; set; }
    public Common pumping_depth { get; set; } = new();
    public Common horizontal_distance { get; set; } = new();
    public Common water_added { get; set; } = new();
    public int power_source { get; set; }
    public int water_source { get; set; }
    public int allocation { get; set; }
}

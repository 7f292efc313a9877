/*
 * One energy use entry: int category, source string, usage quantity, label and notes.
 */
namespace Zaldetor.Model.CFT.Misc;

public class DirectEnergy
{
    public int category { get; set; }
    public string source { get; set; }
    public Common usage { get; set; } = new();
    public string label { get; set; }
    public string notes { get; set; }
}

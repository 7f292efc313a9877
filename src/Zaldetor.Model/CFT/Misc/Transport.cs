/*
 * One transport leg: weight and distance as quantities, plus mode and notes.
 */
namespace Zaldetor.Model.CFT.Misc;

public class Transport
{
    public Common weight { get; set; } = new();
    public Common distance { get; set; } = new();
    public string mode { get; set; }
    public string Notes { get; set; }
}

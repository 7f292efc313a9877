/*
 * A measured quantity: a double Value with its Unit as a string.
 */
namespace Zaldetor.Model.CFT.Misc;

public class Common
{
    public double Value { get; set; }
    public string Unit { get; set; }
}

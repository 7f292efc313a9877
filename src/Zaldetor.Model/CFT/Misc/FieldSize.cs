/*
 * A field size; unlike Common, its Unit is an int.
 */
namespace Zaldetor.Model.CFT.Misc;

public class FieldSize
{
    public double Value { get; set; }
    public int Unit { get; set; }
}

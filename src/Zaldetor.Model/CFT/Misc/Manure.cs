/*
 * A manure type for a herd section, with a double allocation.
 */
namespace Zaldetor.Model.CFT.Misc;

public class Manure
{
    public string herd_section { get; set; }
    public string type { get; set; }
    public double allocation { get; set; }
}

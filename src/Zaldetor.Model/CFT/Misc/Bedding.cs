/*
 * One bedding entry: an int type and a Common quantity.
 */
namespace Zaldetor.Model.CFT.Misc;

public class Bedding
{
    public int type { get; set; }
    public Common quantity { get; set; } = new();
}

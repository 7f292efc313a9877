/*
 * Rice green-manure input holding a single amount, initialised to an empty Common.
 */
using Zaldetor.Model.CFT.Misc;

namespace Zaldetor.Model.CFT.Rices;

public class GreenManure
{
    public Common amount { get; set; } = new();
}

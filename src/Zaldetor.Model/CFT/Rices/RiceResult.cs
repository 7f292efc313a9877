using Zaldetor.Model.CFT.Misc;

namespace Zaldetor.Model.CFT.Rices;

public class RiceResult
{
    public GhgResults summary { get; set; } = new();
}

using Zaldetor.Model.CFT.Misc;

namespace Zaldetor.Model.CFT.Beefs;

public class BeefResult
{
    public GhgResults summary { get; set; } = new();
}

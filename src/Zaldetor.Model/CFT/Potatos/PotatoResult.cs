using Zaldetor.Model.CFT.Misc;

namespace Zaldetor.Model.CFT.Potatos;

public class PotatoResult
{
    public GhgResults summary { get; set; } = new();
}

using Zaldetor.Model.CFT.Misc;

namespace Zaldetor.Model.CFT.Dairys;

public class DairyResult
{
    public GhgResults summary { get; set; } = new();
}

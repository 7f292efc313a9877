using Zaldetor.Model.CFT.Misc;

namespace Zaldetor.Model.CFT.OtherLivestock;

public class OtherLivestockResult
{
    public GhgResults summary { get; set; } = new();
}

/*
 * Pairs one other-livestock assessment's inputs with its result, alongside an id, status text,
 * index and field list.
 */
using Zaldetor.Model.CFT.Misc;

namespace Zaldetor.Model.CFT.OtherLivestock;

public class OtherLivestockGhg
{
    public string Id { get; set; }
    public string Status { get; set; }
    public int GhgIndex { get; set; }
    public List<GhgField> Fields { get; set; } = new();
    public OtherLivestockData OtherLivestockData { get; set; } = new();
    public OtherLivestockResult OtherLivestockResult { get; set; } = new();
}

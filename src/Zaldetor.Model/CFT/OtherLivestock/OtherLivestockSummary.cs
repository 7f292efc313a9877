/*
 * Extends GhgResults with per-product emission entries held as plain strings.
 */
using Zaldetor.Model.CFT.Misc;

namespace Zaldetor.Model.CFT.OtherLivestock;

public class OtherLivestockSummary : GhgResults
{
    public List<string> emissions_per_product { get; set; } = new();
}

/*
 * Result of one other-livestock assessment; both quantifications sum total_CO2e over its
 * total_emissions list.
 */
using Zaldetor.Model.CFT.Misc;

namespace Zaldetor.Model.CFT.OtherLivestock;

public class OtherLivestockResult
{
    public FarmResult farm { get; set; } = new();
    public OtherLivestockSummary summary { get; set; } = new();
    public List<OtherLivestockTotalEmission> total_emissions { get; set; } = new();
}

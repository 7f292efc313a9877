/*
 * One herd phase: the animal count and live weight, plus the sold and purchased animal counts,
 * each paired with its own weight. Counts are ints, so a missing count serialises as 0.
 */
using Newtonsoft.Json;

namespace Zaldetor.Web.UI.Commons.Client.CFT.Result.BeefDataSimplificationModel;

public class BeefHerdSection
{
    [JsonProperty(PropertyName = "phase")]
    public string? phase { get; set; }
    [JsonProperty(PropertyName = "animals")]
    public int animals { get; set; }
    [JsonProperty(PropertyName = "live_weight")]
    public BeefCommon live_weight { get; set; } = new BeefCommon();
    [JsonProperty(PropertyName = "sold_animals")]
    public int sold_animals { get; set; }
    [JsonProperty(PropertyName = "sold_weight")]
    public BeefCommon sold_weight { get; set; } = new BeefCommon();
    [JsonProperty(PropertyName = "purchased_animals")]
    public int purchased_animals { get; set; }
    [JsonProperty(PropertyName = "purchased_weight")]
    public BeefCommon purchased_weight { get; set; } = new BeefCommon();
}

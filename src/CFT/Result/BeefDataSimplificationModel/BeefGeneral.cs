/*
 * Grazing area as a value and unit pair, plus the feed approach as text that defaults to empty.
 */
using Newtonsoft.Json;

namespace Zaldetor.Web.UI.Commons.Client.CFT.Result.BeefDataSimplificationModel;

public class BeefGeneral
{
    [JsonProperty(PropertyName = "grazing_area")]
    public BeefCommon grazing_area { get; set; } = new BeefCommon();
    [JsonProperty(PropertyName = "feed_approach")]
    public string feed_approach { get; set; } = "";
}

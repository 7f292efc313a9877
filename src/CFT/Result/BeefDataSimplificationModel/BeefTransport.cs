/*
 * One transport leg: a mode string with weight and distance, each as a value and unit pair.
 */
using Newtonsoft.Json;

namespace Zaldetor.Web.UI.Commons.Client.CFT.Result.BeefDataSimplificationModel;

public class BeefTransport
{
    [JsonProperty(PropertyName = "mode")]
    public string? mode { get; set; }
    [JsonProperty(PropertyName = "weight")]
    public BeefCommon weight { get; set; } = new BeefCommon();
    [JsonProperty(PropertyName = "distance")]
    public BeefCommon distance { get; set; } = new BeefCommon();
}

/*
 * A bedding entry in the simplified beef data: an integer type code and a quantity held as a value
 * and unit pair.
 */
using Newtonsoft.Json;

namespace Zaldetor.Web.UI.Commons.Client.CFT.Result.BeefDataSimplificationModel;

public class BeefBedding
{
    [JsonProperty(PropertyName = "type")]
    public int type { get; set; }
    [JsonProperty(PropertyName = "quantity")]
    public BeefCommon quantity { get; set; } = new BeefCommon();
}

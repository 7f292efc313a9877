/*
 * Links a herd section to a manure type and its allocation, all kept as optional strings.
 */
using Newtonsoft.Json;

namespace Zaldetor.Web.UI.Commons.Client.CFT.Result.BeefDataSimplificationModel;

public class BeefManure
{
    [JsonProperty(PropertyName = "herd_section")]
    public string? herd_section { get; set; }
    [JsonProperty(PropertyName = "type")]
    public string? type { get; set; }
    [JsonProperty(PropertyName = "allocation")]
    public string? allocation { get; set; }
}

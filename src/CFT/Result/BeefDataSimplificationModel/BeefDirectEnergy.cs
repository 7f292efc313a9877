/*
 * One direct energy use: an integer category, an optional source code string, and a usage amount
 * as a value and unit pair.
 */
using Newtonsoft.Json;

namespace Zaldetor.Web.UI.Commons.Client.CFT.Result.BeefDataSimplificationModel;

public class BeefDirectEnergy
{
    [JsonProperty(PropertyName = "category")]
    public int category { get; set; }
    [JsonProperty(PropertyName = "source")]
    public string? source { get; set; }
    [JsonProperty(PropertyName = "usage")]
    public BeefCommon usage { get; set; } = new BeefCommon();
}

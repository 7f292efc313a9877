/*
 * A value and unit pair reused across the beef models. Value stays a nullable string, while Unit
 * defaults to empty rather than null.
 */
using Newtonsoft.Json;

namespace Zaldetor.Web.UI.Commons.Client.CFT.Result.BeefDataSimplificationModel;

public class BeefCommon
{
    [JsonProperty(PropertyName = "value")]
    public string? Value { get; set; }
    [JsonProperty(PropertyName = "unit")]
    public string Unit { get; set; } = "";
}

/*
 * Farm location and setting for the beef data. The country is an integer code, while latitude and
 * longitude are strings passed through without numeric parsing.
 */
using Newtonsoft.Json;

namespace Zaldetor.Web.UI.Commons.Client.CFT.Result.BeefDataSimplificationModel;

public class BeefFarm
{
    [JsonProperty(PropertyName = "country")]
    public int country { get; set; }
    [JsonProperty(PropertyName = "latitude")]
    public string? latitude { get; set; }
    [JsonProperty(PropertyName = "longitude")]
    public string? longitude { get; set; }
    /// <summary>
    /// Non-nullable and defaulted to empty, unlike the optional text fields below, which also
    /// default to empty.
    /// </summary>
    [JsonProperty(PropertyName = "slug")]
    public string slug { get; set; } = "";
    [JsonProperty(PropertyName = "territory")]
    public string? territory { get; set; } = "";
    [JsonProperty(PropertyName = "climate")]
    public string? climate { get; set; } = "";
    /// <summary>
    /// Temperature kept as a value and unit pair, so the unit travels with the number.
    /// </summary>
    [JsonProperty(PropertyName = "average_temperature")]
    public BeefCommon average_temperature { get; set; } = new BeefCommon();
    [JsonProperty(PropertyName = "farm_identifier")]
    public string? farm_identifier { get; set; } = "";
    [JsonProperty(PropertyName = "soil_characteristics")]
    public string? soil_characteristics { get; set; } = "";
}

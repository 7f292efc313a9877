using Newtonsoft.Json;

namespace Zaldetor.Web.UI.Commons.Client.CFT.Result.BeefDataSimplificationModel;

/// <summary>
/// One fertiliser application with its type, production and method, the rate as a value and unit
/// pair, an inhibition code and an optional date string.
/// </summary>
public class BeefFertiliser
{
    [JsonProperty(PropertyName = "type")]
    public string? type { get; set; }
    [JsonProperty(PropertyName = "production")]
    public string? production { get; set; }
    [JsonProperty(PropertyName = "method")]
    public int method { get; set; }
    /// <summary>
    /// Reuses the entity type from Zaldetor.Model.CFT.Misc and starts as an empty instance.
    /// </summary>
    [JsonProperty(PropertyName = "custom_ingredients")]
    public Zaldetor.Model.CFT.Misc.CustomIngredients? custom_ingredients { get; set; } = new();
    [JsonProperty(PropertyName = "application_rate")]
    public BeefCommon application_rate { get; set; } = new BeefCommon();
    [JsonProperty(PropertyName = "rate_measure")]
    public string? rate_measure { get; set; } = "";
    [JsonProperty(PropertyName = "inhibition")]
    public int inhibition { get; set; }
    [JsonProperty(PropertyName = "application_date")]
    public string? application_date { get; set; }
}

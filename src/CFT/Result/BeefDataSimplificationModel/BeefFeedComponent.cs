/*
 * One feed item for a herd section, with its share as a percentage string and a certified flag.
 * Dry matter, custom dry matter, digestibility and protein figures are each held as value and unit
 * pairs. The pairs start as empty objects, so they serialise even when unset.
 */
using Newtonsoft.Json;

namespace Zaldetor.Web.UI.Commons.Client.CFT.Result.BeefDataSimplificationModel;

public class BeefFeedComponent
{
    [JsonProperty(PropertyName = "herd_section")]
    public string? herd_section { get; set; }
    [JsonProperty(PropertyName = "item")]
    public string? item { get; set; }
    [JsonProperty(PropertyName = "percentage")]
    public string? percentage { get; set; }
    [JsonProperty(PropertyName = "certified")]
    public bool certified { get; set; }
    [JsonProperty(PropertyName = "item_customised")]
    public string? item_customised { get; set; }
    [JsonProperty(PropertyName = "dry_matter")]
    public BeefCommon dry_matter { get; set; } = new BeefCommon();
    [JsonProperty(PropertyName = "custom_dry_matter_content")]
    public BeefCommon custom_dry_matter_content { get; set; } = new BeefCommon();
    [JsonProperty(PropertyName = "region")]
    public string? region { get; set; }
    /// <summary>
    /// Unlike the other strings here, it has neither a default nor a nullable mark, so a new
    /// instance leaves it null until assigned.
    /// </summary>
    [JsonProperty(PropertyName = "number_of_days")]
    public string number_of_days { get; set; }
    [JsonProperty(PropertyName = "custom_de_cattle")]
    public BeefCommon custom_de_cattle { get; set; } = new BeefCommon();
    [JsonProperty(PropertyName = "custom_protein_content")]
    public BeefCommon custom_protein_content { get; set; } = new BeefCommon();
}

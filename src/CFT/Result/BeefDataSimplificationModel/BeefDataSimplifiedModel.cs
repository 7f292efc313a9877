/*
 * Root object of the simplified beef data, serialised with Newtonsoft.Json under the snake_case
 * names set by each JsonProperty attribute. It groups farm, general and production details with
 * lists of herd sections, fertilisers, feed, manure, bedding, energy and transport entries built
 * from the sibling Beef classes. Herd characteristics, grazing and information reuse entity types
 * from Zaldetor.Model.CFT instead. Every member starts non-null and every list starts empty, so a
 * fresh instance serialises in full.
 */
using Newtonsoft.Json;

namespace Zaldetor.Web.UI.Commons.Client.CFT.Result.BeefDataSimplificationModel;

public class BeefDataSimplifiedModel
{
    [JsonProperty(PropertyName = "farm")]
    public BeefFarm farm { get; set; } = new BeefFarm();
    [JsonProperty(PropertyName = "general")]
    public BeefGeneral general { get; set; } = new BeefGeneral();
    /// <summary>
    /// Marked nullable but initialised, so it is null only if a caller or the deserialiser sets it
    /// so.
    /// </summary>
    [JsonProperty(PropertyName = "beef_production")]
    public BeefProductions? beef_production { get; set; } = new BeefProductions();
    [JsonProperty(PropertyName = "herd_characteristics")]
    public Zaldetor.Model.CFT.Beefs.HerdCharacteristics? herd_characteristics { get; set; } = new();
    [JsonProperty(PropertyName = "herd_sections")]
    public List<BeefHerdSection> herd_sections { get; set; } = new();
    [JsonProperty(PropertyName = "grazing")]
    public List<Zaldetor.Model.CFT.Misc.Grazing> grazing { get; set; } = new();
    [JsonProperty(PropertyName = "fertilisers")]
    public List<BeefFertiliser> fertilisers { get; set; } = new();
    [JsonProperty(PropertyName = "feed_components")]
    public List<BeefFeedComponent> feed_components { get; set; } = new();
    [JsonProperty(PropertyName = "manure")]
    public List<BeefManure> manure { get; set; } = new();
    [JsonProperty(PropertyName = "bedding")]
    public List<BeefBedding> bedding { get; set; } = new();
    [JsonProperty(PropertyName = "direct_energy")]
    public List<BeefDirectEnergy> direct_energy { get; set; } = new();
    [JsonProperty(PropertyName = "transport")]
    public List<BeefTransport> transport { get; set; } = new();
    [JsonProperty(PropertyName = "information")]
    public Zaldetor.Model.CFT.Misc.Information? information { get; set; } = new();
}

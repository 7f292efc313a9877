// Stand-in for the GHG calculation API's dairy assessment: reads the posted DairyData (members as the library's
// Zaldetor.Model.CFT.Dairys models name them) and multiplies heads, feed, manure, fertiliser, energy and transport by
// plain emission factors. Gases in kg; totals in kg CO2e (GWP100: N2O 265, CH4 28) and kg CO2e per kg of fat- and
// protein-corrected milk (FPCM), as DairyResults and the change history read them.
using Newtonsoft.Json.Linq;
using static Stubs.Server.CropGhg;

namespace Stubs.Server;

public static class DairyGhg
{
    // Enteric methane, kg CH4 per head and year, by animal category.
    static readonly Dictionary<string, double> Enteric = new()
    {
        ["Milk cows"] = 125, ["Dry cows"] = 95, ["Nursing / suckling cows"] = 95, ["Heifers"] = 60, ["Dairy calves"] = 25, ["Meat calves"] = 25,
    };

    // Enteric methane cut by a feed additive given to a whole category all year.
    static readonly Dictionary<string, double> AdditiveCut = new() { ["3-NOP"] = 0.3, ["Seaweed"] = 0.4, ["Nitrate"] = 0.1 };

    public static JObject Calculate(JToken d)
    {
        var herd = Items(d, "herd_sections").GroupBy(h => Str(h, "phase")).ToDictionary(g => g.Key, g => g.Sum(h => Num(h, "animals")));
        double Heads(string phase) => herd.GetValueOrDefault(phase ?? "");
        var rows = new List<(string Name, double Co2, double N2o, double Ch4)>();

        var enteric = herd.Sum(h => h.Value * Enteric.GetValueOrDefault(h.Key, 70));
        var cut = Items(d, "feed_additives").Sum(a => Heads(Str(a, "herd_section")) * Enteric.GetValueOrDefault(Str(a, "herd_section"), 70)
            * AdditiveCut.GetValueOrDefault(Str(a, "type"), 0.05) * Num(a, "herd_section_percentage") / 100 * Math.Min(Num(a, "days"), 365) / 365);
        rows.Add(("enteric_fermentation", 0, 0, enteric - cut));

        // Feed: kg dry matter per head and day for the share of the category fed the component; compound feeds cost more.
        rows.Add(("feed_production", Items(d, "feed_components").Sum(f => Heads(Str(f, "herd_section")) * Num(f, "percentage") / 100
            * In(f["dry_matter"], Kg) * 365 * (Str(f, "item").StartsWith("Compound") ? 0.8 : 0.3)), 0, 0));

        // Manure: the share of each category's manure under a management type. The library sends a manure row's category
        // as its select shows it ("Milk cows (lactating dairy cows)"): the herd's phase is the text before the bracket.
        double ManureHeads(JToken m) => herd.Where(h => string.Equals(h.Key, Str(m, "herd_section").Split(" (")[0], StringComparison.OrdinalIgnoreCase)).Sum(h => h.Value);
        rows.Add(("manure_management", 0, Items(d, "manure").Sum(m => ManureHeads(m) * Num(m, "allocation") / 100 * 0.5),
            Items(d, "manure").Sum(m => ManureHeads(m) * Num(m, "allocation") / 100 * Str(m, "type") switch
            {
                var t when t.Contains("iquid") || t.Contains("lurry") => 40,
                var t when t.Contains("asture") || t.Contains("razing") => 2,
                _ => 10,
            })));

        var area = Num(d, "general.grazing_area.Value") * (Str(d, "general.grazing_area.Unit") is "acre" or "acres" ? 0.4047 : 1);
        var fertiliser = Items(d, "fertilisers").Sum(f => In(f["application_rate"], KgPerHa)) * area;
        rows.Add(("fertiliser", 3.0 * fertiliser, fertiliser * 0.01 * 44 / 28, 0));
        rows.Add(("bedding", 0.05 * Items(d, "bedding").Sum(b => In(b["quantity"], Kg)), 0, 0));
        rows.Add(("energy", 0.4 * Items(d, "direct_energy").Sum(e => In(e["usage"], KWh)), 0, 0));
        rows.Add(("transport", 0.1 * Items(d, "transport").Sum(t => In(t["weight"], Kg) / 1000 * In(t["distance"], Km)), 0, 0));

        var milk = In(d["milk_production"]?["product_dry"], Kg) * (Str(d, "milk_production.product_dry.Unit") == "litre" ? 1.03 : 1);
        var fpcm = milk * (0.1226 * Num(d, "milk_production.fat_content") + 0.0776 * Num(d, "milk_production.protein_content") + 0.2534);

        var total = 0.0;
        var emissions = new JArray();
        foreach (var (name, co2, n2o, ch4) in rows)
        {
            var co2e = co2 + N2O * n2o + CH4 * ch4;
            total += co2e;
            emissions.Add(new JObject
            {
                ["name"] = name, ["CO2"] = S(co2), ["N2O"] = S(n2o), ["CH4"] = S(ch4), ["total_CO2e"] = S(co2e),
                ["total_CO2e_per_fpcm"] = S(fpcm > 0 ? co2e / fpcm : 0),
            });
        }
        return new JObject
        {
            ["summary"] = new JObject { ["emissions_total"] = new JArray(S(total)), ["emissions_per_fpcm"] = new JArray(S(fpcm > 0 ? total / fpcm : 0)) },
            ["total_emissions"] = emissions,
        };
    }
}

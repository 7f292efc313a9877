// Stand-in for the GHG calculation API's crop, rice and potato assessments: reads the posted CropData / RiceData /
// PotatoData (members as the library's Zaldetor.Model.CFT models name them) and multiplies each input by a plain
// emission factor. Gases in kg; totals in kg CO2e (GWP100: N2O 265, CH4 28), as the library's result views expect.
using System.Globalization;
using Newtonsoft.Json.Linq;

namespace Stubs.Server;

public static class CropGhg
{
    internal const double N2O = 265, CH4 = 28;

    internal static double Num(JToken t, string path) => t?.SelectToken(path) is JValue { Type: JTokenType.Integer or JTokenType.Float } v ? (double)v : 0;

    internal static string Str(JToken t, string path) => (string)t?.SelectToken(path) ?? "";

    internal static IEnumerable<JToken> Items(JToken d, string path) => d.SelectToken(path) as JArray ?? new JArray();

    // Factors to hectares (field size unit codes), kg, kg per hectare, kWh, km and days.
    internal static readonly Dictionary<string, double> Hectares = new() { ["10"] = 1, ["11"] = 0.4047, ["56"] = 0.0001 };
    internal static readonly Dictionary<string, double> Kg = new() { ["tonne"] = 1000, ["ton"] = 907.2, ["lb"] = 0.4536, ["gal"] = 4.546, ["gal (US)"] = 3.785 };
    internal static readonly Dictionary<string, double> KgPerHa = new() { ["kg / acre"] = 2.471, ["tonne / ha"] = 1000, ["tonne / acre"] = 2471, ["lb / acre"] = 1.121 };
    internal static readonly Dictionary<string, double> KWh = new() { ["MJ"] = 0.2778, ["thm"] = 29.31, ["btu"] = 0.000293 };
    internal static readonly Dictionary<string, double> Km = new() { ["mi"] = 1.609, ["miles"] = 1.609, ["m"] = 0.001 };
    static readonly Dictionary<string, double> Days = new() { ["y"] = 365, ["mo"] = 30.4, ["wk"] = 7 };

    internal static double In(JToken common, Dictionary<string, double> units) =>
        Num(common, "Value") * units.GetValueOrDefault(Str(common, "Unit"), 1);

    internal static string S(double v) => (v == 0 ? 0 : v).ToString("0.###", CultureInfo.InvariantCulture);

    public static JObject Calculate(JToken d)
    {
        var crop = d["crop"];
        var area = Num(crop, "field_size.Value") * Hectares.GetValueOrDefault(Num(crop, "field_size.Unit").ToString(CultureInfo.InvariantCulture), 1);
        var product = In(crop?["product_fresh"], Kg);
        var rows = new List<(string Name, double Co2, double N2o, double Ch4)>();

        var fertiliser = Items(d, "fertilisers").Sum(f => In(f["application_rate"], KgPerHa)) * area;
        rows.Add(("fertiliser_production", 3.0 * fertiliser, 0, 0));
        rows.Add(("soil_emissions", 0, fertiliser * 0.3 * 0.01 * 44 / 28, 0));
        rows.Add(("pesticide_production", 10 * Items(d, "pesticides").Sum(p => In(p["application_rate"], KgPerHa)) * area, 0, 0));
        rows.Add(("seeds", 0.5 * In(crop?["seed_amount"], Kg) * area, 0, 0));

        var residue = In(crop?["residue"], KgPerHa) * area;
        rows.Add(("crop_residue", 0, residue * 0.01 * 0.01 * 44 / 28, Str(crop, "residue.management") == "Burnt" ? residue * 0.0027 : 0));

        var kwh = Items(d, "direct_energy").Sum(e => In(e["usage"], KWh));
        var diesel = Items(d, "machinery").Sum(m => Num(m, "operations")) * 15 * area;
        rows.Add(("energy", 0.4 * kwh + 2.68 * diesel, 0, 0));

        var irrigationMm = Items(d, "irrigation").Sum(i => Num(i, "water_added.Value") * (Str(i, "water_added.Unit") == "in" ? 25.4 : 1));
        var lift = Items(d, "irrigation").Select(i => Num(i, "pumping_depth.Value")).DefaultIfEmpty(0).Max();
        rows.Add(("irrigation", irrigationMm * area * 0.5 * (1 + lift / 10), 0, 0));

        rows.Add(("transport", 0.1 * Items(d, "transport").Sum(t => In(t["weight"], Kg) / 1000 * In(t["distance"], Km)), 0, 0));

        var stored = Items(d, "storage").Sum(s => Num(s, "stored_allocation") / 100 * In(s["time"], Days));
        var processed = Items(d, "processing").Sum(p => Num(p, "allocation") / 100);
        rows.Add(("storage_and_processing", product / 1000 * (0.2 * stored + 5 * processed), 0, 0));

        rows.Add(("waste_water", 0, 0, 0.25 * Num(d, "waste_water.waste_water_production.Value") * Num(d, "waste_water.oxygen_demand.Value") / 1000));

        if (d["flooding"] != null)
        {
            var days = In(d["flooding"]["time_under_cultivation"], Days);
            var daily = Str(d, "flooding.during_cultivation") switch { "Upland" => 0, "Continuously flooded" => 1.3, "Deep water" => 0.8, _ => 0.6 };
            var preseason = Str(d, "flooding.before_cultivation").Trim() == "Flooded pre-season" ? 1.9 : 1;
            rows.Add(("paddy_methane", 0, 0, area * days * daily * preseason + 0.02 * In(d["green_manure"]?["amount"], KgPerHa) * area));
        }

        var trees = Items(d, "tree_biomass").Sum(t => Num(t, "num_trees_delta.Value"));
        var changes = Items(d, "land_management.carbon_changes").Count();
        rows.Add(("carbon_stock_changes", -20 * trees - 500 * changes * area, 0, 0));

        var total = 0.0;
        var emissions = new JArray();
        foreach (var (name, co2, n2o, ch4) in rows)
        {
            var co2e = co2 + N2O * n2o + CH4 * ch4;
            total += co2e;
            emissions.Add(new JObject
            {
                ["name"] = name, ["CO2"] = S(co2), ["N2O"] = S(n2o), ["CH4"] = S(ch4), ["total_CO2e"] = co2e,
                ["total_CO2e_per_area"] = area > 0 ? co2e / area : 0, ["total_CO2e_per_product"] = product > 0 ? co2e / product : 0,
            });
        }
        return new JObject { ["summary"] = new JObject { ["emissions_total"] = new JArray(S(total)) }, ["total_emissions"] = emissions };
    }
}

// Stand-in for the GHG calculation API that the library's CFT.API clients call (POST crop, rice, potato, dairy):
// crop, rice and potato are computed input by input in CropGhg.cs; for the others this walks the posted data model
// (snake_case JSON) and sums each numeric leaf times a plain emission factor chosen by its key.
using System.Globalization;
using Newtonsoft.Json.Linq;

namespace Stubs.Server;

public static class Ghg
{
    public static readonly string[] Commodities = { "crop", "rice", "potato", "dairy" };

    // kg CO2e per unit of a numeric leaf whose path contains the word; the first match wins, so specific words come first.
    static readonly (string Key, double Factor)[] Factors =
    {
        ("fuel", 2.68), ("diesel", 2.68), ("petrol", 2.31), ("electricity", 0.45), ("energy", 0.45),
        ("fertiliser", 5.6), ("fertilizer", 5.6), ("nitrogen", 5.6), ("manure", 0.03),
        ("head", 1500), ("number_of_animals", 1500), ("animals", 1500), ("milk", 1.1),
        ("feed", 0.4), ("area", 150), ("amount", 1.2), ("quantity", 0.9), ("volume", 0.25), ("irrigation", 0.25),
    };
    const double DefaultFactor = 0.05;

    // Numeric leaves that are positions, dates or identifiers, not quantities.
    static readonly string[] Ignored = { "year", "month", "day", "lat", "lon", "latitude", "longitude", "id", "index", "percentage", "ph" };

    public static void Map(IEndpointRouteBuilder ghg)
    {
        foreach (var commodity in Commodities)
            ghg.MapPost("/" + commodity, async (HttpContext c) =>
            {
                if (string.IsNullOrEmpty(c.Request.Headers["X-Api-Key"]) || string.IsNullOrEmpty(c.Request.Headers["X-App-Key"]))
                    return Results.BadRequest(new { message = "The X-Api-Key and X-App-Key headers are required." });
                JToken data;
                try { data = JToken.Parse(await new StreamReader(c.Request.Body).ReadToEndAsync()); }
                catch (Newtonsoft.Json.JsonException ex) { return Results.BadRequest(new { message = "The body is not JSON: " + ex.Message }); }
                return Results.Content((commodity == "dairy" ? Calculate(commodity, data) : CropGhg.Calculate(data)).ToString(Newtonsoft.Json.Formatting.None), "application/json");
            });
    }

    /// <summary>The factor of a numeric leaf: the first table word found in its path (e.g. "energy/fuel/volume"
    /// is fuel), the default for other quantities, 0 for positions, dates and identifiers.</summary>
    public static (string Name, double Factor) Factor(string path)
    {
        path = path.ToLowerInvariant();
        var key = path[(path.LastIndexOf('/') + 1)..];
        if (Ignored.Any(i => key == i || key.EndsWith("_" + i))) return ("ignored", 0);
        var match = Factors.FirstOrDefault(f => path.Contains(f.Key));
        return match.Key != null ? match : ("other", DefaultFactor);
    }

    /// <summary>Result: summary.emissions_total = [total t CO2e, per hectare when an area is given], and the
    /// contribution of each factor.</summary>
    public static JObject Calculate(string commodity, JToken data)
    {
        var byKey = new SortedDictionary<string, double>();
        double area = 0;
        foreach (var leaf in J.Tokens(data).OfType<JValue>().Where(v => v.Type is JTokenType.Integer or JTokenType.Float))
        {
            var path = string.Join('/', leaf.Ancestors().OfType<JProperty>().Reverse().Select(p => p.Name));
            var (name, factor) = Factor(path);
            if (factor == 0) continue;
            byKey[name] = byKey.GetValueOrDefault(name) + (double)leaf * factor;
            if (path.EndsWith("area", StringComparison.OrdinalIgnoreCase)) area += (double)leaf;
        }
        var total = byKey.Values.Sum() / 1000;
        string T(double t) => t.ToString("0.###", CultureInfo.InvariantCulture);
        var totals = new JArray(T(total));
        if (area > 0) totals.Add(T(total / area));
        return new JObject
        {
            ["commodity"] = commodity,
            ["summary"] = new JObject { ["emissions_total"] = totals },
            ["emissions_by_factor"] = new JObject(byKey.Select(kv => new JProperty(kv.Key, T(kv.Value / 1000)))),
        };
    }
}

// Stand-in for the soil-data lookup that CFTApiSoilCharacteristics calls (GET properties/query and
// classification/query with lat and lon): texture and WRB class computed from the position.
using System.Globalization;
using Newtonsoft.Json.Linq;

namespace Stubs.Server;

public static class Soil
{
    static readonly string[] Depths = { "0-5cm", "5-15cm", "15-30cm", "30-60cm", "60-100cm", "100-200cm" };

    // WRB reference soil groups by latitude band (|lat| up to the bound), picked within a band by longitude.
    static readonly (double MaxLat, string[] Groups)[] Bands =
    {
        (10, new[] { "Ferralsols", "Acrisols", "Nitisols", "Gleysols" }),
        (23.5, new[] { "Lixisols", "Arenosols", "Vertisols", "Leptosols" }),
        (40, new[] { "Calcisols", "Kastanozems", "Luvisols", "Gypsisols" }),
        (55, new[] { "Cambisols", "Luvisols", "Chernozems", "Phaeozems" }),
        (66, new[] { "Podzols", "Albeluvisols", "Histosols", "Umbrisols" }),
        (90, new[] { "Cryosols", "Leptosols", "Histosols" }),
    };

    public static void Map(IEndpointRouteBuilder soil)
    {
        // The real properties query takes property, depth and value parameters that choose what
        // comes back, and gives texture means in mapped units (g/kg); this stub ignores them and
        // always gives clay, sand and silt in percent for all six depths.
        soil.MapGet("/properties/query", (HttpContext c) => Position(c) is var (lat, lon) && lat is not null
            ? Json(Properties(lat.Value, lon.Value)) : Results.BadRequest(new { message = "lat (-90..90) and lon (-180..180) are required." }));
        // The real classification query also returns the class value and class probabilities; this
        // stub gives only wrb_class_name.
        soil.MapGet("/classification/query", (HttpContext c) => Position(c) is var (lat, lon) && lat is not null
            ? Json(new JObject { ["wrb_class_name"] = Classify(lat.Value, lon.Value) }) : Results.BadRequest(new { message = "lat (-90..90) and lon (-180..180) are required." }));
    }

    static IResult Json(JObject o) => Results.Content(o.ToString(Newtonsoft.Json.Formatting.None), "application/json");

    static (double? Lat, double? Lon) Position(HttpContext c) =>
        double.TryParse(c.Request.Query["lat"], NumberStyles.Float, CultureInfo.InvariantCulture, out var lat) && Math.Abs(lat) <= 90
        && double.TryParse(c.Request.Query["lon"], NumberStyles.Float, CultureInfo.InvariantCulture, out var lon) && Math.Abs(lon) <= 180
            ? (lat, lon) : (null, null);

    /// <summary>Clay, sand and silt percentages (summing to 100) from smooth functions of the position; clay
    /// rises a little with depth.</summary>
    public static (double Clay, double Sand, double Silt) Texture(double lat, double lon, int depth)
    {
        var clay = (1.2 + Math.Sin(lat / 9 + lon / 23)) * (1 + 0.06 * depth);
        var sand = 1.2 + Math.Cos(lat / 13 - lon / 7);
        var silt = 1.2 + Math.Sin(lon / 11) * Math.Cos(lat / 17);
        var sum = clay + sand + silt;
        double clayPct = Math.Round(100 * clay / sum, 1), sandPct = Math.Round(100 * sand / sum, 1);
        return (clayPct, sandPct, Math.Round(100 - clayPct - sandPct, 1));
    }

    public static JObject Properties(double lat, double lon)
    {
        var textures = Depths.Select((_, i) => Texture(lat, lon, i)).ToList();
        JObject Layer(string name, Func<(double Clay, double Sand, double Silt), double> pick) => new()
        {
            ["name"] = name,
            ["depths"] = new JArray(Depths.Select((label, i) => new JObject { ["label"] = label, ["values"] = new JObject { ["mean"] = pick(textures[i]) } })),
        };
        return new JObject
        {
            ["type"] = "Feature",
            ["geometry"] = new JObject { ["type"] = "Point", ["coordinates"] = new JArray(lon, lat) },
            ["properties"] = new JObject { ["layers"] = new JArray(Layer("clay", t => t.Clay), Layer("sand", t => t.Sand), Layer("silt", t => t.Silt)) },
        };
    }

    public static string Classify(double lat, double lon)
    {
        var groups = Bands.First(b => Math.Abs(lat) <= b.MaxLat).Groups;
        return groups[Math.Min(groups.Length - 1, (int)((lon + 180) / 360 * groups.Length))];
    }
}

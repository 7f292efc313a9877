// Stand-in for the GHG calculation API that the library's CFT.API clients call (POST crop, rice, potato, dairy):
// crop, rice and potato are computed input by input in CropGhg.cs, dairy in DairyGhg.cs.
using Newtonsoft.Json.Linq;

namespace Stubs.Server;

public static class Ghg
{
    public static readonly string[] Commodities = { "crop", "rice", "potato", "dairy" };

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
                return Results.Content((commodity == "dairy" ? DairyGhg.Calculate(data) : CropGhg.Calculate(data)).ToString(Newtonsoft.Json.Formatting.None), "application/json");
            });
    }
}

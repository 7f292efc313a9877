// Stand-in servers for the client library: builds one app that serves the platform REST API (Api.cs),
// the GHG calculation API (Ghg.cs) and the soil-data lookup (Soil.cs), each under a prefix from settings.
namespace Stubs.Server;

public static class StubServer
{
    /// <summary>Builds the app with a fresh in-memory store loaded from seed.json. Settings: Stub:ApiPrefix
    /// (default none), Stub:GhgPrefix (default /ghg), Stub:SoilPrefix (default /soil).</summary>
    public static WebApplication Create(string[] args)
    {
        var app = WebApplication.CreateBuilder(args).Build();
        var db = new Store();
        db.Load(Path.Combine(AppContext.BaseDirectory, "seed.json"));
        Api.Map(app.MapGroup(Prefix(app, "Stub:ApiPrefix", "")), db);
        Ghg.Map(app.MapGroup(Prefix(app, "Stub:GhgPrefix", "/ghg")));
        Soil.Map(app.MapGroup(Prefix(app, "Stub:SoilPrefix", "/soil")));
        return app;
    }

    static string Prefix(WebApplication app, string key, string fallback) => "/" + (app.Configuration[key] ?? fallback).Trim('/');
}

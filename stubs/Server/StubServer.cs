// Stand-in servers for the client library: builds one app that serves the platform REST API (Api.cs),
// the GHG calculation API (Ghg.cs) and the soil-data lookup (Soil.cs), each under a prefix from settings.
namespace Stubs.Server;

public static class StubServer
{
    /// <summary>Builds the app with a fresh in-memory store loaded from seed.json (a service, for tests to look into). Settings: Stub:ApiPrefix
    /// (default none), Stub:GhgPrefix (default /ghg), Stub:SoilPrefix (default /soil).</summary>
    public static WebApplication Create(string[] args)
    {
        var db = new Store();
        db.Load(Path.Combine(AppContext.BaseDirectory, "seed.json"));
        // Seeded files ("files": [{ "Id": path }]): a PDF named after the path, a zip holding one, or a line of text.
        foreach (var path in db.All("files").Select(f => J.Str(f, "Id")))
        {
            var pdf = Files.Pdf(Path.GetFileName(path), new[] { path });
            var (data, type) = Path.GetExtension(path) switch
            {
                ".pdf" => (pdf, "application/pdf"),
                ".zip" => (Files.Zip(new[] { (Path.ChangeExtension(Path.GetFileName(path), ".pdf"), pdf) }), "application/zip"),
                _ => (System.Text.Encoding.UTF8.GetBytes("Stand-in file " + path), "text/plain")
            };
            db.SaveBlob(path, data, type);
        }
        var builder = WebApplication.CreateBuilder(args);
        builder.Services.AddSingleton(db);
        var app = builder.Build();
        Api.Map(app.MapGroup(Prefix(app, "Stub:ApiPrefix", "")), db);
        Ghg.Map(app.MapGroup(Prefix(app, "Stub:GhgPrefix", "/ghg")));
        Soil.Map(app.MapGroup(Prefix(app, "Stub:SoilPrefix", "/soil")));
        return app;
    }

    static string Prefix(WebApplication app, string key, string fallback) => "/" + (app.Configuration[key] ?? fallback).Trim('/');
}

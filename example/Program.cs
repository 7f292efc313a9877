/*
 * Builds and runs the example host: Razor components with interactive server rendering, MudBlazor
 * services, the library's own services read from configuration, and a global Flurl client factory
 * aimed at the ApiBaseUrl setting. The pipeline then serves static files, answers the two image
 * routes the library's components request, applies antiforgery and maps the App component.
 */
using Flurl.Http;
using MudBlazor.Services;
using Zaldetor.Web.UI.Commons.Client.Example;
using Zaldetor.Web.UI.Commons.Client.Example.Components;
using Zaldetor.Web.UI.Commons.Client.Extensions;

var builder = WebApplication.CreateBuilder(args);
builder.WebHost.UseStaticWebAssets();

builder.Services.AddRazorComponents().AddInteractiveServerComponents();
builder.Services.AddMudServices();
builder.Services.AddServices(builder.Configuration);
// This is set before the app is built, so every Flurl client made afterwards carries the API base
// address that relative routes resolve against.
FlurlHttp.Configure(settings => settings.HttpClientFactory = new ApiHttpClientFactory(builder.Configuration["ApiBaseUrl"]));

var app = builder.Build();

app.UseStaticFiles();
// Blank placeholders for the images SDGTooltip loads: /images/sdg/sdg{1-17}{|Gray|Outline|White}.svg.
app.MapGet("/images/sdg/{name}.svg", (string name) => System.Text.RegularExpressions.Regex.IsMatch(name, "^sdg(1[0-7]|[1-9])(Gray|Outline|White)?$")
    ? Results.Text("<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"30\" height=\"30\"/>", "image/svg+xml") : Results.NotFound());
// Blank placeholders for the pictures ProjectPartiesListForm's "More Info" panel loads: /_content/WelteZo/images/Project_Parties_{1|2}.png.
app.MapGet("/_content/WelteZo/images/{name}.png", (string name) => name is "Project_Parties_1" or "Project_Parties_2"
    ? Results.Bytes(Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR4nGNgAAIAAAUAAXpeqz8AAAAASUVORK5CYII="), "image/png") : Results.NotFound());
app.UseAntiforgery();
app.MapRazorComponents<App>().AddInteractiveServerRenderMode();

app.Run();

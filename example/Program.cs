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
FlurlHttp.Configure(settings => settings.HttpClientFactory = new ApiHttpClientFactory(builder.Configuration["ApiBaseUrl"]));

var app = builder.Build();

app.UseStaticFiles();
app.UseAntiforgery();
app.MapRazorComponents<App>().AddInteractiveServerRenderMode();

app.Run();

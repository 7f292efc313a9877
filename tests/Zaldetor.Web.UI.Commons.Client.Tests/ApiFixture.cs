/*
 * Starts the stub server on a free loopback port, points every Flurl client in the process at it,
 * and builds a service provider from the library's registrations, configured against that same
 * address. InitializeAsync must run before any member is read. xUnit calls it once for the "api"
 * collection, so all test classes in that collection share one server, one store and one provider.
 * DisposeAsync releases the provider before it stops the server.
 */
using Flurl.Http;
using Flurl.Http.Configuration;
using MediatR;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.JSInterop;
using Zaldetor.Web.UI.Commons.Client.Extensions;

namespace Zaldetor.Web.UI.Commons.Client.Tests;

/// <summary>
/// Starts stubs/Server in-process on a 127.0.0.1 port and builds the services as a host does with AddServices,
/// with Flurl's HttpClients pointed at the server.
/// </summary>
public class ApiFixture : IAsyncLifetime
{
    public WebApplication Server { get; private set; }
    public string BaseUrl { get; private set; }
    public IConfiguration Configuration { get; private set; }
    public ServiceProvider Services { get; private set; }
    public IMediator Mediator => Services.GetRequiredService<IMediator>();

    /// <summary>
    /// Gives each HttpClient that Flurl creates the stub's address as BaseAddress, so relative
    /// request URLs resolve against the stub server.
    /// </summary>
    private class BaseAddressHttpClientFactory : DefaultHttpClientFactory
    {
        private readonly Uri baseAddress;
        public BaseAddressHttpClientFactory(string baseUrl) => baseAddress = new Uri(baseUrl);

        public override HttpClient CreateHttpClient(HttpMessageHandler handler)
        {
            var client = base.CreateHttpClient(handler);
            client.BaseAddress = baseAddress;
            return client;
        }
    }

    public async Task InitializeAsync()
    {
        Bunit.BunitContext.DefaultWaitTimeout = TimeSpan.FromSeconds(10);
        // Port 0 lets the operating system pick a free port; the actual address is read back from
        // the server's addresses feature once the server has started.
        Server = Stubs.Server.StubServer.Create(new[] { "--urls", "http://127.0.0.1:0" });
        await Server.StartAsync();
        // The trailing slash makes relative paths append to the base URI; without it they would
        // replace its last segment.
        BaseUrl = Server.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>().Addresses.First() + "/";
        // This is a global Flurl setting, so it affects every Flurl call in the test process, not
        // only calls made through this fixture's provider.
        FlurlHttp.Configure(settings => settings.HttpClientFactory = new BaseAddressHttpClientFactory(BaseUrl));

        // The ghg and soil suffixes match the default prefixes that StubServer.Create maps when no
        // Stub:*Prefix setting is given; the platform API itself sits at the root.
        Configuration = new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string>
        {
            ["ApiBaseUrl"] = BaseUrl,
            ["CFTSettings:ApiBaseUrl"] = BaseUrl + "ghg",
            ["CFTSettings:ApiKey"] = "test-api-key",
            ["CFTSettings:AppKey"] = "test-app-key",
            ["CFTSettings:SoilApiBaseUrl"] = BaseUrl + "soil",
        }).Build();
        Services = BuildServices(Configuration);
    }

    /// <summary>
    /// The host callback runs after AddServices, so a test can replace registrations, because with
    /// Microsoft DI the last registration wins for a single resolve. ValidateScopes makes resolving
    /// a scoped service from the root provider throw.
    /// </summary>
    public static ServiceProvider BuildServices(IConfiguration configuration, Action<IServiceCollection> host = null)
    {
        var services = new ServiceCollection();
        services.AddLogging();
        services.AddSingleton<IJSRuntime, NoJSRuntime>();
        services.AddServices(configuration);
        host?.Invoke(services);
        return services.BuildServiceProvider(new ServiceProviderOptions { ValidateScopes = true });
    }

    public Task<TResponse> Send<TResponse>(IRequest<TResponse> request) => Mediator.Send(request);

    public async Task DisposeAsync()
    {
        await Services.DisposeAsync();
        await Server.StopAsync();
    }

    /// <summary>What a host's browser would be: JS calls are accepted and answer the default.</summary>
    public class NoJSRuntime : IJSRuntime
    {
        public ValueTask<TValue> InvokeAsync<TValue>(string identifier, object[] args) => ValueTask.FromResult(default(TValue));
        public ValueTask<TValue> InvokeAsync<TValue>(string identifier, CancellationToken cancellationToken, object[] args) => ValueTask.FromResult(default(TValue));
    }
}

[CollectionDefinition("api")]
public class ApiCollection : ICollectionFixture<ApiFixture>
{
}

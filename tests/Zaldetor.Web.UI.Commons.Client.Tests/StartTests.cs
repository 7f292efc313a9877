/*
 * Checks the client's startup registrations and the error handling of the base API service. The
 * first test lists what AddServices registers on a fresh collection and resolves each of those
 * types from a scope of the fixture's provider. The second test drives the protected Execute
 * method through a small subclass.
 */
using Flurl.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging.Abstractions;
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses.Base;

namespace Zaldetor.Web.UI.Commons.Client.Tests;

[Collection("api")]
public class StartTests
{
    private readonly ApiFixture api;

    public StartTests(ApiFixture api) => this.api = api;

    [Fact]
    public void EveryServiceAndHandlerThatAddServicesRegistersResolves()
    {
        var services = new ServiceCollection();
        services.AddSingleton<Microsoft.JSInterop.IJSRuntime, ApiFixture.NoJSRuntime>();
        // The fresh collection serves only as a list of types; resolution happens from the
        // fixture's services below.
        Extensions.ServiceCollectionExtensions.AddServices(services, api.Configuration);

        using var scope = api.Services.CreateScope();
        // Open generic definitions are skipped because GetService cannot build them without type
        // arguments.
        var types = services.Where(d => !d.ServiceType.IsGenericTypeDefinition).Select(d => d.ServiceType).Distinct().ToList();
        foreach (var type in types)
        {
            Assert.NotNull(scope.ServiceProvider.GetService(type));
        }

        // Request handlers are matched by generic name, since each closed handler type differs.
        Assert.Contains(types, t => t.Name == "IRequestHandler`2");
        Assert.Contains(typeof(CFT.API.CFTApiCrop), types);
        Assert.Contains(typeof(CFT.API.CFTApiSoilCharacteristics), types);
    }

    private class Probe : BaseClientApiService
    {
        public Probe() : base(NullLogger.Instance)
        {
        }

        /// <summary>
        /// Run fixes the failure value to a Fail error code and passes the optional cancelled value
        /// through.
        /// </summary>
        public Task<ApiResponseDto> Run(Func<Task<ApiResponseDto>> call, ApiResponseDto cancelled = null) =>
            Execute(call, new ApiResponseDto { ErrorCode = "Fail" }, cancelled);
    }

    [Fact]
    public async Task ExecuteAnswersTheErrorValueOnFailureAndCancelledOnCancellation()
    {
        var probe = new Probe();

        // A request to a loopback port with nothing listening fails, so Execute answers the
        // failure value.
        Assert.Equal("Fail", (await probe.Run(() => "http://127.0.0.1:9/api/user".GetJsonAsync<ApiResponseDto>())).ErrorCode);
        // Without a cancelled value, cancellation answers Cancelled; with one, as on the next
        // line, that value is returned.
        Assert.Equal("Cancelled", (await probe.Run(() => throw new TaskCanceledException())).ErrorCode);
        Assert.Equal("Stopped", (await probe.Run(() => throw new OperationCanceledException(), new ApiResponseDto { ErrorCode = "Stopped" })).ErrorCode);
        Assert.True((await probe.Run(() => Task.FromResult(new ApiResponseDto()))).IsSuccess);
    }
}

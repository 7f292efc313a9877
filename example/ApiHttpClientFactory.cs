using Flurl.Http.Configuration;

namespace Zaldetor.Web.UI.Commons.Client.Example;

/// <summary>
/// Gives Flurl's HttpClients the platform API's address as BaseAddress, so that the library's relative routes reach it.
/// </summary>
public class ApiHttpClientFactory : DefaultHttpClientFactory
{
    private readonly Uri baseAddress;

    public ApiHttpClientFactory(string apiBaseUrl)
    {
        baseAddress = new Uri(apiBaseUrl);
    }

    public override HttpClient CreateHttpClient(HttpMessageHandler handler)
    {
        var client = base.CreateHttpClient(handler);
        client.BaseAddress = baseAddress;
        return client;
    }
}

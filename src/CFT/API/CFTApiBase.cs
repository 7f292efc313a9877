using Flurl;
using Flurl.Http;
using Microsoft.Extensions.Configuration;

namespace Zaldetor.Web.UI.Commons.Client.CFT.API;

/// <summary>
/// Client of the GHG calculation API: posts an assessment's data to a route under the configured base URL,
/// with the API and app keys as headers, and reads the computed result back.
/// </summary>
public abstract class CFTApiBase
{
    private readonly string apiBaseUrl;
    private readonly string apiKey;
    private readonly string appKey;

    protected CFTApiBase(IConfigurationSection apiBaseUrl, IConfigurationSection apiKey, IConfigurationSection appKey)
    {
        this.apiBaseUrl = apiBaseUrl.Value;
        this.apiKey = apiKey.Value;
        this.appKey = appKey.Value;
    }

    protected async Task<(TResult Result, string Error)> PostAsync<TResult>(string route, object data) where TResult : new()
    {
        try
        {
            var result = await apiBaseUrl
                .AppendPathSegment(route)
                .WithHeader("X-Api-Key", apiKey)
                .WithHeader("X-App-Key", appKey)
                .PostJsonAsync(data)
                .ReceiveJson<TResult>();
            return (result, null);
        }
        catch (FlurlHttpException ex)
        {
            var error = await ex.GetResponseStringAsync();
            return (new TResult(), string.IsNullOrEmpty(error) ? ex.Message : error);
        }
    }
}

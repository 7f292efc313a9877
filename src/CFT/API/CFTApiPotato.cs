/*
 * Potato client of the GHG calculation API: GetPotatoResult posts the potato data to the "potato"
 * route and returns the result with any error text, both wrapped in one PotatoResultModel.
 */
using Microsoft.Extensions.Configuration;
using Zaldetor.Model.CFT.Potatos;
using Zaldetor.Web.UI.Commons.Client.CFT.Result;

namespace Zaldetor.Web.UI.Commons.Client.CFT.API;

public class CFTApiPotato : CFTApiBase
{
    public CFTApiPotato(IConfigurationSection apiBaseUrl, IConfigurationSection apiKey, IConfigurationSection appKey)
        : base(apiBaseUrl, apiKey, appKey)
    {
    }

    public async Task<PotatoResultModel> GetPotatoResult(PotatoData data)
    {
        var (result, error) = await PostAsync<PotatoResult>("potato", data);
        return new PotatoResultModel { PotatoResult = result, Error = error };
    }
}

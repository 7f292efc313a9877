/*
 * Dairy client of the GHG calculation API: GetDairyResult posts the dairy data to the "dairy"
 * route and returns the result with any error text, both wrapped in a DairyResultModel.
 */
using Microsoft.Extensions.Configuration;
using Zaldetor.Model.CFT.Dairys;
using Zaldetor.Web.UI.Commons.Client.CFT.Result;

namespace Zaldetor.Web.UI.Commons.Client.CFT.API;

public class CFTApiDairy : CFTApiBase
{
    public CFTApiDairy(IConfigurationSection apiBaseUrl, IConfigurationSection apiKey, IConfigurationSection appKey)
        : base(apiBaseUrl, apiKey, appKey)
    {
    }

    public async Task<DairyResultModel> GetDairyResult(DairyData data)
    {
        var (result, error) = await PostAsync<DairyResult>("dairy", data);
        return new DairyResultModel { DairyResult = result, Error = error };
    }
}

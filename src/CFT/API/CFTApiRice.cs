/*
 * Rice client of the GHG calculation API: GetRiceResult posts the rice data to the "rice" route
 * and returns the result with any error text, both wrapped in a RiceResultModel.
 */
using Microsoft.Extensions.Configuration;
using Zaldetor.Model.CFT.Rices;
using Zaldetor.Web.UI.Commons.Client.CFT.Result;

namespace Zaldetor.Web.UI.Commons.Client.CFT.API;

public class CFTApiRice : CFTApiBase
{
    public CFTApiRice(IConfigurationSection apiBaseUrl, IConfigurationSection apiKey, IConfigurationSection appKey)
        : base(apiBaseUrl, apiKey, appKey)
    {
    }

    public async Task<RiceResultModel> GetRiceResult(RiceData data)
    {
        var (result, error) = await PostAsync<RiceResult>("rice", data);
        return new RiceResultModel { RiceResult = result, Error = error };
    }
}

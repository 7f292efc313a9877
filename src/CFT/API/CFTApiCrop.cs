/*
 * Crop client of the GHG calculation API: GetCropResult posts the crop data to the "crop" route
 * and returns the result with any error text, both wrapped in a CropResultModel.
 */
using Microsoft.Extensions.Configuration;
using Zaldetor.Model.CFT.Crops;
using Zaldetor.Web.UI.Commons.Client.CFT.Result;

namespace Zaldetor.Web.UI.Commons.Client.CFT.API;

public class CFTApiCrop : CFTApiBase
{
    public CFTApiCrop(IConfigurationSection apiBaseUrl, IConfigurationSection apiKey, IConfigurationSection appKey)
        : base(apiBaseUrl, apiKey, appKey)
    {
    }

    public async Task<CropResultModel> GetCropResult(CropData data)
    {
        var (result, error) = await PostAsync<CropResult>("crop", data);
        return new CropResultModel { CropResult = result, Error = error };
    }
}

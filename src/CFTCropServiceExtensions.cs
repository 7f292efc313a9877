/*
 * Registers one CFTApiCrop, built from the three configuration sections, as a singleton service.
 */
using Zaldetor.Web.UI.Commons.Client.CFT.API;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

public static class CFTCropServiceExtensions {
    /// <summary>
    /// The instance is built when this runs, so every resolution gets that object; returns services
    /// for chaining.
    /// </summary>
    public static IServiceCollection AddCFTCropServiceExtensions(this IServiceCollection services, IConfigurationSection apiBaseUrl, IConfigurationSection apiKey, IConfigurationSection appKey) =>
        services.AddSingleton<CFTApiCrop>(new CFTApiCrop(apiBaseUrl, apiKey, appKey));
}

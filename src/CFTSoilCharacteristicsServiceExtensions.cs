/*
 * Registers one CFTApiSoilCharacteristics as a singleton, setting only its base URL from
 * configuration.
 */
using Zaldetor.Web.UI.Commons.Client.CFT.API;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

public static class CFTSoilCharacteristicsServiceExtensions {
    /// <summary>
    /// If the section is omitted (null) or has no value, ApiBaseUrl is set to null; returns
    /// services for chaining.
    /// </summary>
    public static IServiceCollection AddCFTSoilCharacteristicsServiceExtensions(this IServiceCollection services, IConfigurationSection apiBaseUrl = null) =>
        services.AddSingleton<CFTApiSoilCharacteristics>(new CFTApiSoilCharacteristics() { ApiBaseUrl = apiBaseUrl?.Value });
}

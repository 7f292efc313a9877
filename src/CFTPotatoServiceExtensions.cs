/*
 * Registers one CFTApiPotato instance as a singleton. It is built at registration time from the
 * base URL, API key and app key configuration sections.
 */
using Zaldetor.Web.UI.Commons.Client.CFT.API;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

public static class CFTPotatoServiceExtensions {
    public static IServiceCollection AddCFTPotatoServiceExtensions(this IServiceCollection services, IConfigurationSection apiBaseUrl, IConfigurationSection apiKey, IConfigurationSection appKey) =>
        services.AddSingleton<CFTApiPotato>(new CFTApiPotato(apiBaseUrl, apiKey, appKey));
}

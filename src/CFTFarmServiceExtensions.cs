using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

/// <summary>
/// The farm-wide part of the GHG calculation API. The library's farm assessments each have their own client
/// (crop, dairy, rice, potato), so no client beyond them is registered here.
/// </summary>
public static class CFTFarmServiceExtensions {
    public static IServiceCollection AddCFTFarmServiceExtensions(this IServiceCollection services, IConfigurationSection apiBaseUrl, IConfigurationSection apiKey, IConfigurationSection appKey) =>
        services;
}

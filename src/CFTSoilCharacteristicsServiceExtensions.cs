using Zaldetor.Web.UI.Commons.Client.CFT.API;
using Microsoft.Extensions.DependencyInjection;

public static class CFTSoilCharacteristicsServiceExtensions {
    public static IServiceCollection AddCFTSoilCharacteristicsServiceExtensions(this IServiceCollection services) =>
        services.AddSingleton<CFTApiSoilCharacteristics>(new CFTApiSoilCharacteristics());
}

/*
 * Registers the client's services in one chained extension call. It adds the file-download helper,
 * MediatR, a set of scoped state services and the CFT service families, which it configures from
 * "CFTSettings" sections. It also adds a set of transient client API services. The method returns
 * the same collection so callers can keep chaining. Each registration only adds a descriptor, and
 * nothing is built until the container resolves it.
 */
using BlazorDownloadFile;
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Commons.Client.Service;
using Zaldetor.Web.UI.Commons.Client.Services;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Zaldetor.Web.UI.Commons.Client.CFT.API;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Extensions
{
    public static class ServiceCollectionExtensions
    {
        public static IServiceCollection AddServices(this IServiceCollection services, IConfiguration configuration)
        {
            services
                .AddBlazorDownloadFile(lifeTime: ServiceLifetime.Scoped)
                .AddMediatR(System.Reflection.Assembly.GetExecutingAssembly()); //this line added to register IMediatr's AddMediatr function, then it is able to scan all data that this project.
            // Scoped registrations give one instance per DI scope, so consumers resolved in the
            // same scope share this page, browser and notification state.
            services.AddScoped<PageStateService>();
            services.AddScoped<BrowserService>();
            services.AddScoped<NotifyStateService>();
            services.AddScoped<IRefreshRequestService, RefreshRequestService>();
            // Configuration sections are passed, not their string values, so each extension reads
            // its settings itself. The soil service has its own base URL key, while the other CFT
            // families share ApiBaseUrl.
            services.AddCFTSoilCharacteristicsServiceExtensions(configuration.GetSection("CFTSettings:SoilApiBaseUrl"));

            // The farm, crop, dairy, rice and potato families each receive the same three
            // sections: ApiBaseUrl, ApiKey and AppKey.
            services.AddCFTFarmServiceExtensions(configuration.GetSection("CFTSettings:ApiBaseUrl"),
                      configuration.GetSection("CFTSettings:ApiKey"), configuration.GetSection("CFTSettings:AppKey")
                      );
            services.AddCFTCropServiceExtensions(configuration.GetSection("CFTSettings:ApiBaseUrl"),
                      configuration.GetSection("CFTSettings:ApiKey"), configuration.GetSection("CFTSettings:AppKey")
                      );
            services.AddCFTDairyServiceExtensions(configuration.GetSection("CFTSettings:ApiBaseUrl"),
                      configuration.GetSection("CFTSettings:ApiKey"), configuration.GetSection("CFTSettings:AppKey")
                      );
            services.AddCFTRiceServiceExtensions(configuration.GetSection("CFTSettings:ApiBaseUrl"),
                      configuration.GetSection("CFTSettings:ApiKey"), configuration.GetSection("CFTSettings:AppKey")
                      );
            services.AddCFTPotatoServiceExtensions(configuration.GetSection("CFTSettings:ApiBaseUrl"),
                                                   configuration.GetSection("CFTSettings:ApiKey"), configuration.GetSection("CFTSettings:AppKey")
                                                   );


            // Transient registrations create a new instance on every resolution, so no instance of
            // these client API services is shared between consumers.
            services.AddTransient<UserClientApiService>();
            services.AddTransient<BlobStorageClientApiService>();
            services.AddTransient<ProjectClientApiService>();
            services.AddTransient<PINClientApiService>();
            services.AddTransient<PDFClientApiService>();
            services.AddTransient<PIAFClientApiService>();
            services.AddTransient<BuyerClientApiService>();
            services.AddTransient<BuyerCartClientApiService>();
            services.AddTransient<ProjectPeriodClientApiService>();
            services.AddTransient<ProjectPMAccessClientApiService>();
            services.AddTransient<PdrpClientApiService>();
            services.AddTransient<MeasurementClientApiService>();
            services.AddTransient<DataQualityManagementClientApiService>();
            services.AddTransient<CreditClaimClientApiService>();
            services.AddTransient<ProjectCounterClientApiService>();
            services.AddTransient<MinsUnitClientApiService>();
            services.AddTransient<KYXClientApiService>();
            services.AddTransient<ProjectAreaClientApiService>();
            services.AddTransient<SmartContractClientApiService>();
            return services;
        }
    }
}

/*
 * Calls api/project-counter/generate-claim with a parameterless GET and returns the
 * StringApiResponseDto it deserializes. The call runs through the inherited Execute with a
 * response object preset with ErrorCode "Fail".
 */
namespace Zaldetor.Web.UI.Commons.Client.ClientApi;

using Flurl;
using Flurl.Http;
using Microsoft.Extensions.Logging;
using System.Threading.Tasks;

public class ProjectCounterClientApiService : BaseClientApiService
{
    public ProjectCounterClientApiService(ILogger<ProjectCounterClientApiService> logger) : base(logger) { }
  
    public async Task<Zaldetor.Web.UI.Shared.Responses.StringApiResponseDto> GenerateClaimCounter()
    {
        var requestUrl = "api/project-counter/generate-claim";
    
        return await Execute(
                async () =>
                {
                    // Nothing is cached here, so each call sends its own request.
                    return 
                       await "".AppendPathSegment(requestUrl)
                            .GetJsonAsync<Zaldetor.Web.UI.Shared.Responses.StringApiResponseDto>();
                },
                new Zaldetor.Web.UI.Shared.Responses.StringApiResponseDto() { ErrorCode = "Fail" },
                requestUrl: requestUrl);
    }
}

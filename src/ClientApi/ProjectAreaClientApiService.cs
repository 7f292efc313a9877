/*
 * Fetches a project's area parts with one GET to api/pin/project. It passes projectId and partId
 * as query parameters and deserializes the reply into ProjectAreaPartsApiResponseDto through the
 * inherited Execute.
 */
namespace Zaldetor.Web.UI.Commons.Client.ClientApi;

using Flurl;
using Flurl.Http;
using Microsoft.Extensions.Logging;
using System.Threading.Tasks;

public class ProjectAreaClientApiService : BaseClientApiService
{
    public ProjectAreaClientApiService(ILogger<ProjectAreaClientApiService> logger) : base(logger) { }
    
    public async Task<Zaldetor.Web.UI.Shared.Responses.ProjectAreaPartsApiResponseDto> GetProjectAreasForProjectAsync(string projectId, string partId)
    {
        var requestUrl = "api/pin/project";
    
        return await Execute(
                async () =>
                {
                    // The anonymous object makes the parameter names exactly projectId and partId
                    // as spelled. NullValueHandling.Remove leaves out either one when it is null.
                    return 
                       await "".AppendPathSegment(requestUrl)
                            .SetQueryParams(new { projectId, partId }, Flurl.NullValueHandling.Remove)
                            .GetJsonAsync<Zaldetor.Web.UI.Shared.Responses.ProjectAreaPartsApiResponseDto>();
                },
                new Zaldetor.Web.UI.Shared.Responses.ProjectAreaPartsApiResponseDto() { ErrorCode = "Fail" },
                requestUrl: requestUrl);
    }
}

/*
 * Wraps the project PM access endpoints of the remote API. Each method joins a fixed relative path
 * onto ApiUrl.BaseApiUrl, sends the call with Flurl and reads the JSON reply into a response DTO.
 * The HTTP call is built inside a lambda and handed to the inherited Execute, together with a
 * response preset to ErrorCode "Fail" and the relative path. No method sends a request itself; the
 * network call happens only when Execute runs that lambda.
 */
using Zaldetor.Model.Projects;
using Zaldetor.Web.UI.Shared.Requests;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using Flurl;
using Flurl.Http;
using Microsoft.Extensions.Logging;

namespace Zaldetor.Web.UI.Commons.Client.ClientApi;

public class ProjectPMAccessClientApiService : BaseClientApiService
{
    public ProjectPMAccessClientApiService( ILogger<ProjectPMAccessClientApiService> logger): base(logger)
    {
    }

    /// <summary>
    /// Posts both the access record and its project in one request DTO, so the server receives them
    /// as a single JSON body.
    /// </summary>
    public async Task<ProjectPmAccessApiResponseDto> CreateProjectPmAccess(ProjectPMAccess projectPmAccess, Project project)
    {
        var requestUrl = "api/project-pm-access/create";

        return await Execute(async () =>
                await ApiUrl.BaseApiUrl
                    .AppendPathSegment(requestUrl)
                    .PostJsonAsync(new CreateProjectPmAccessApiRequestDto { ProjectPmAccess = projectPmAccess, Project = project })
                    .ReceiveJson<ProjectPmAccessApiResponseDto>(),
            new ProjectPmAccessApiResponseDto { ErrorCode = "Fail" },
            requestUrl: requestUrl);

    }

    public async Task<ProjectPMAccessListApiResponseDto> GetProjectPMAccessByProject(string projectId)
    {
        var requestUrl = "api/project-pm-access/get-by-project";

        return await Execute(async () =>
                await ApiUrl.BaseApiUrl
                    .AppendPathSegment(requestUrl)
                    .SetQueryParam(nameof(projectId), projectId)
                    .GetJsonAsync<ProjectPMAccessListApiResponseDto>(),
            new ProjectPMAccessListApiResponseDto { ErrorCode = "Fail" },
            requestUrl: requestUrl);
    }

    /// <summary>
    /// Removal is sent as a GET. The anonymous object's property names become the query keys, so id
    /// "a1" and projectId "p7" give ?id=a1&amp;projectId=p7.
    /// </summary>
    public async Task<ApiResponseDto> RemoveProjectPMAccess(string id, string projectId)
    {
        var requestUrl = "api/project-pm-access/remove-pm-from-project";

        return await Execute(async () =>
                await ApiUrl.BaseApiUrl
                    .AppendPathSegment(requestUrl)
                    .SetQueryParams(new { id, projectId })
                    .GetJsonAsync<ApiResponseDto>(),
            new ApiResponseDto { ErrorCode = "Fail" },
            requestUrl: requestUrl);
    }

    /// <summary>
    /// Looks up one PM's access on one project, passing both ids in the query. The path has no
    /// action suffix, unlike the create and remove calls.
    /// </summary>
    public async Task<ProjectPmAccessApiResponseDto> GetProjectPMAccess(string pmId, string projectId)
    {
        var requestUrl = "api/project-pm-access";

        return await Execute(async () =>
                await ApiUrl.BaseApiUrl
                    .AppendPathSegment(requestUrl)
                    .SetQueryParams(new {pmId, projectId})
                    .GetJsonAsync<ProjectPmAccessApiResponseDto>(),
            new ProjectPmAccessApiResponseDto { ErrorCode = "Fail" },
            requestUrl: requestUrl);
    }
}

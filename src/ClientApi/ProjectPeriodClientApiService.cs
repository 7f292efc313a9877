/*
 * Client for the project period endpoints. It reads a period by project, by period id or by owner
 * id, creates, edits and deletes periods, and fetches filtered, paged period lists in a private
 * and a public variant. Every method builds a Flurl request from ApiUrl.BaseApiUrl plus a relative
 * path and defers it in a lambda. That lambda goes to the inherited Execute with a response preset
 * to ErrorCode "Fail" and the path. Three methods share the path "api/project-period", and the
 * server can tell them apart only by the HTTP verb.
 */
using Zaldetor.Model.ProjectPeriods;
using Zaldetor.Web.UI.Shared.Requests;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Web.UI.Shared.Responses.ProjectResPeriod;
using Flurl;
using Flurl.Http;
using Microsoft.Extensions.Logging;

namespace Zaldetor.Web.UI.Commons.Client.ClientApi;

public class ProjectPeriodClientApiService: BaseClientApiService
{
    public ProjectPeriodClientApiService(ILogger<ProjectPeriodClientApiService> logger) : base(logger)
    {
    }

    /// <summary>
    /// GET on the shared "api/project-period" path. Because of nameof, the query key always matches
    /// the parameter name, so "p1" is sent as ?projectId=p1.
    /// </summary>
    public async Task<ProjectPeriodApiResponseDto> GetProjectPeriod(string projectId)
    {
        var requestUrl = "api/project-period";

        return await Execute(async () =>
                await ApiUrl.BaseApiUrl
                    .AppendPathSegment(requestUrl)
                    .SetQueryParam(nameof(projectId),projectId)
                    .GetJsonAsync<ProjectPeriodApiResponseDto>(),
            new ProjectPeriodApiResponseDto { ErrorCode = "Fail" },
            requestUrl: requestUrl);
    }

    /// <summary>
    /// Both ids go in the query string under their parameter names, projectPeriodId and projectId.
    /// </summary>
    public async Task<ProjectPeriodApiResponseDto> GetProjectPeriodByPeriodIds(string projectPeriodId, string projectId)
    {
        var requestUrl = "api/project-period-by-period-id";

        return await Execute(async () =>
                await ApiUrl.BaseApiUrl
                    .AppendPathSegment(requestUrl)
                    .SetQueryParams(new {projectPeriodId,projectId })
                    .GetJsonAsync<ProjectPeriodApiResponseDto>(),
            new ProjectPeriodApiResponseDto { ErrorCode = "Fail" },
            requestUrl: requestUrl);
    }

    public async Task<ProjectPeriodApiResponseDto> GetProjectPeriodByOwnerId(string projectOwnerId)
    {
        var requestUrl = "api/project-period-by-owner-id";

        return await Execute(async () =>
                await ApiUrl.BaseApiUrl
                    .AppendPathSegment(requestUrl)
                    .SetQueryParams(new { projectOwnerId })
                    .GetJsonAsync<ProjectPeriodApiResponseDto>(),
            new ProjectPeriodApiResponseDto { ErrorCode = "Fail" },
            requestUrl: requestUrl);
    }

    /// <summary>
    /// POST to the same path that GetProjectPeriod and DeleteProjectPeriod use. The period is
    /// wrapped in CreateProjectPeriodApiRequestDto.
    /// </summary>
    public async Task<ProjectPeriodApiResponseDto> CreateProjectPeriod(ProjectPeriod projectPeriod)
    {
        var requestUrl = "api/project-period";

        return await Execute(async () =>
                await ApiUrl.BaseApiUrl
                    .AppendPathSegment(requestUrl)
                    .PostJsonAsync(new CreateProjectPeriodApiRequestDto{ProjectPeriod = projectPeriod})
                    .ReceiveJson<ProjectPeriodApiResponseDto>(),
            new ProjectPeriodApiResponseDto { ErrorCode = "Fail" },
            requestUrl: requestUrl);

    }

    /// <summary>
    /// Uses the same request DTO as creation. Only the /edit suffix lets the server tell an edit
    /// from a create.
    /// </summary>
    public async Task<ProjectPeriodApiResponseDto> EditProjectPeriod(ProjectPeriod projectPeriod)
    {
        var requestUrl = "api/project-period/edit";

        return await Execute(async () =>
                await ApiUrl.BaseApiUrl
                    .AppendPathSegment(requestUrl)
                    .PostJsonAsync(new CreateProjectPeriodApiRequestDto { ProjectPeriod = projectPeriod })
                    .ReceiveJson<ProjectPeriodApiResponseDto>(),
            new ProjectPeriodApiResponseDto { ErrorCode = "Fail" },
            requestUrl: requestUrl);

    }

    /// <summary>
    /// DELETE on the shared path, with id and projectId in the query. DeleteAsync returns the raw
    /// response, so ReceiveJson is chained to parse the body into ApiResponseDto.
    /// </summary>
    public async Task<ApiResponseDto> DeleteProjectPeriod(string id, string projectId)
    {
        var requestUrl = "api/project-period";

        return await Execute(async () =>
                await ApiUrl.BaseApiUrl
                    .AppendPathSegment(requestUrl)
                    .SetQueryParams(new {id,projectId})
                    .DeleteAsync()
                    .ReceiveJson<ApiResponseDto>(),
            new ApiResponseDto { ErrorCode = "Fail" },
            requestUrl: requestUrl);
    }

    /// <summary>
    /// Filters and paging go in a POST body rather than the query string. The four lists, the
    /// search text, page and pageSize are passed through unchanged, with no check on this side.
    /// </summary>
    public async Task<ProjectPeriodsShortPaginateApiResponseDto> GetProjectPeriods(List<string> countries, List<string> statuses, List<string> periodStatuses, List<string> sdgs, string search, int page, int pageSize)
    {
        var requestUrl = "api/project-periods";

        return await Execute(async () =>
                await ApiUrl.BaseApiUrl
                    .AppendPathSegment(requestUrl)
                    .PostJsonAsync(new ProjectperiodsApiRequestDto { Countries = countries, Statuses = statuses, PeriodStatuses = periodStatuses, SDGs = sdgs, SearchText = search, Page = page, PageSize = pageSize})
                    .ReceiveJson<ProjectPeriodsShortPaginateApiResponseDto>(),
            new ProjectPeriodsShortPaginateApiResponseDto { ErrorCode = "Fail" },
            requestUrl: requestUrl);
    }

    /// <summary>
    /// Sends exactly the same request body as GetProjectPeriods. Only the public endpoint and the
    /// public paginated response DTO differ.
    /// </summary>
    public async Task<ProjectPeriodsPublicShortPaginateApiResponseDto> GetPublicProjectPeriods(List<string> countries, List<string> statuses, List<string> periodStatuses, List<string> sdgs, string search, int page, int pageSize)
    {
        var requestUrl = "api/public-project-periods";

        return await Execute(async () =>
                await ApiUrl.BaseApiUrl
                    .AppendPathSegment(requestUrl)
                    .PostJsonAsync(new ProjectperiodsApiRequestDto { Countries = countries, Statuses = statuses, PeriodStatuses = periodStatuses, SDGs = sdgs, SearchText = search, Page = page, PageSize = pageSize})
                    .ReceiveJson<ProjectPeriodsPublicShortPaginateApiResponseDto>(),
            new ProjectPeriodsPublicShortPaginateApiResponseDto { ErrorCode = "Fail" },
            requestUrl: requestUrl);
    }
}

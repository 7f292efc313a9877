/*
 * Exposes the project endpoints as typed async calls. They read one project in a private or public
 * view, list projects with paging for owners, program managers and auditors or by filters, edit a
 * project, and create or delete project areas. Reads keyed only by ids use GET with query
 * parameters, listings and writes send a request DTO as a JSON body, and deletion uses HTTP
 * DELETE. Every method hands its request lambda to the inherited Execute together with a new
 * response object preset with ErrorCode "Fail" and the request path. None of the methods keeps
 * data between calls.
 */
namespace Zaldetor.Web.UI.Commons.Client.ClientApi;

using Flurl;
using Flurl.Http;
using Microsoft.Extensions.Logging;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

public class ProjectClientApiService : BaseClientApiService
{
    public ProjectClientApiService(ILogger<ProjectClientApiService> logger) : base(logger) { }
    /// <summary>
    /// Sends a GET to api/project with both ids in the query string. Because of
    /// NullValueHandling.Remove, a null id is left out of the query rather than sent.
    /// </summary>
    public async Task<Zaldetor.Web.UI.Shared.Responses.ProjectApiResponseDto> GetProject(string projectId, string projectOwnerId)
    {
        var requestUrl = "api/project";
    
        return await Execute(
                async () =>
                {
                    var url = "".AppendPathSegment(requestUrl)
                        .SetQueryParams(new Zaldetor.Web.UI.Shared.Requests.ProjectApiRequestDto()
                        {
                            ProjectId = projectId,
                            ProjectOwnerId = projectOwnerId
                        }, Flurl.NullValueHandling.Remove);

                    return await url.GetJsonAsync<Zaldetor.Web.UI.Shared.Responses.ProjectApiResponseDto>();
                },
                new Zaldetor.Web.UI.Shared.Responses.ProjectApiResponseDto() { ErrorCode = "Fail" },
                requestUrl: requestUrl);
    }

    /// <summary>
    /// Uses the same query shape as GetProject, but sends it to api/public/project and reads the
    /// reply as PublicProjectApiResponseDto.
    /// </summary>
    public async Task<Zaldetor.Web.UI.Shared.Responses.PublicProjectApiResponseDto> GetPublicProject(string projectId, string projectOwnerId)
    {
        var requestUrl = "api/public/project";
        return await Execute(
                async () =>
                {
                    var url = "".AppendPathSegment(requestUrl)
                        .SetQueryParams(new Zaldetor.Web.UI.Shared.Requests.ProjectApiRequestDto()
                        {
                            ProjectId = projectId,
                            ProjectOwnerId = projectOwnerId
                        }, Flurl.NullValueHandling.Remove);

                    return await url.GetJsonAsync<Zaldetor.Web.UI.Shared.Responses.PublicProjectApiResponseDto>();
                },
                new Zaldetor.Web.UI.Shared.Responses.PublicProjectApiResponseDto() { ErrorCode = "Fail" },
                requestUrl: requestUrl);
    }

    /// <summary>
    /// Posts the filter and paging values, putting searchText into the property spelled SearhText.
    /// The page and pageSize values are passed through with no range check in this method.
    /// </summary>
    public async Task<Zaldetor.Web.UI.Shared.Responses.ProjectsPaginateApiResponseDto> GetProjectsForProjectOwner(string projectOwnerId, string status, string searchText, int page, int pageSize)
    {
        var requestUrl = "api/projects/project-owner";
        return await Execute(
            async () =>
            {
                // The body is a ProjectOwnerApiRequestDto, and the reply is read as
                // ProjectsPaginateApiResponseDto, the same response type used by the next three
                // listing methods.
                return await "".AppendPathSegment(requestUrl).PostJsonAsync(new Zaldetor.Web.UI.Shared.Requests.ProjectOwnerApiRequestDto()
                { ProjectOwnerId = projectOwnerId, Status = status, SearhText = searchText, Page = page, PageSize = pageSize }).ReceiveJson<Zaldetor.Web.UI.Shared.Responses.ProjectsPaginateApiResponseDto>();
            },
            new Zaldetor.Web.UI.Shared.Responses.ProjectsPaginateApiResponseDto() { ErrorCode = "Fail" }, requestUrl: requestUrl);
    }

    /// <summary>
    /// Works like GetProjectsForProjectOwner with an added country filter, but it is keyed by
    /// userId, posted to api/projects/program-manager and built as ProgramManagerApiRequestDto.
    /// </summary>
    public async Task<Zaldetor.Web.UI.Shared.Responses.ProjectsPaginateApiResponseDto> GetProjectsForProgramManager(string userId, string country, string status, string searchText, int page, int pageSize)
    {
        var requestUrl = "api/projects/program-manager";
        return await Execute(
            async () =>
            {
                return await "".AppendPathSegment(requestUrl).PostJsonAsync(new Zaldetor.Web.UI.Shared.Requests.ProgramManagerApiRequestDto()
                { UserId = userId, Country = country, Status = status, SearhText = searchText, Page = page, PageSize = pageSize }).ReceiveJson<Zaldetor.Web.UI.Shared.Responses.ProjectsPaginateApiResponseDto>();
            },
            new Zaldetor.Web.UI.Shared.Responses.ProjectsPaginateApiResponseDto() { ErrorCode = "Fail" }, requestUrl: requestUrl);
    }

    /// <summary>
    /// Posts only the user id and paging values to api/projects/project-owner/paginate. No status
    /// or search filter is sent.
    /// </summary>
    public async Task<Zaldetor.Web.UI.Shared.Responses.ProjectsPaginateApiResponseDto> GetProjectsForProjectOwnerPaginate(string userId, int page, int pageSize)
    {
        var requestUrl = "api/projects/project-owner/paginate";
        return await Execute(
            async () =>
            {
                return await "".AppendPathSegment(requestUrl).PostJsonAsync(new Zaldetor.Web.UI.Shared.Requests.ProjectOwnerPaginateApiRequestDto()
                { UserId = userId, Page = page, PageSize = pageSize }).ReceiveJson<Zaldetor.Web.UI.Shared.Responses.ProjectsPaginateApiResponseDto>();
            },
            new Zaldetor.Web.UI.Shared.Responses.ProjectsPaginateApiResponseDto() { ErrorCode = "Fail" }, requestUrl: requestUrl);
    }

    /// <summary>
    /// Reuses ProjectOwnerPaginateApiRequestDto, so the body matches
    /// GetProjectsForProjectOwnerPaginate, and only the path api/projects/auditor differs.
    /// </summary>
    public async Task<Zaldetor.Web.UI.Shared.Responses.ProjectsPaginateApiResponseDto> GetProjectsForAuditor(string userId, int page, int pageSize)
    {
        var requestUrl = "api/projects/auditor";
        return await Execute(
            async () =>
            {
                return await "".AppendPathSegment(requestUrl).PostJsonAsync(new Zaldetor.Web.UI.Shared.Requests.ProjectOwnerPaginateApiRequestDto()
                { UserId = userId, Page = page, PageSize = pageSize }).ReceiveJson<Zaldetor.Web.UI.Shared.Responses.ProjectsPaginateApiResponseDto>();
            },
            new Zaldetor.Web.UI.Shared.Responses.ProjectsPaginateApiResponseDto() { ErrorCode = "Fail" }, requestUrl: requestUrl);
    }

    /// <summary>
    /// Sends each filter list as given and puts search into SearchText, unlike the SearhText
    /// property of the owner and program-manager requests. The reply type is
    /// ProjectsShortPaginateApiResponseDto, not the paginate type used by the other listing
    /// methods.
    /// </summary>
    public async Task<Zaldetor.Web.UI.Shared.Responses.ProjectsShortPaginateApiResponseDto> GetProjects(List<string> countries, List<string> statuses, List<string> periodStatuses, List<string> sdgs, string search, int page, int pageSize)
    {
        var requestUrl = "api/projects";
        return await Execute(
            async () =>
            {
                return await "".AppendPathSegment(requestUrl).PostJsonAsync(new Zaldetor.Web.UI.Shared.Requests.ProjectperiodsApiRequestDto()
                { Countries = countries, Statuses = statuses, PeriodStatuses = periodStatuses, SDGs = sdgs, SearchText = search, Page = page, PageSize = pageSize }).ReceiveJson<Zaldetor.Web.UI.Shared.Responses.ProjectsShortPaginateApiResponseDto>();
            },
            new Zaldetor.Web.UI.Shared.Responses.ProjectsShortPaginateApiResponseDto() { ErrorCode = "Fail" }, requestUrl: requestUrl); 
    }

    /// <summary>
    /// Posts the whole Project model to api/project, the same path that GetProject reads with GET.
    /// The two calls differ only in HTTP method and payload.
    /// </summary>
    public async Task<Zaldetor.Web.UI.Shared.Responses.ProjectApiResponseDto> EditProject(Zaldetor.Model.Projects.Project project)
    {
        var requestUrl = "api/project";       
        return await Execute(
                async () =>
                {
                    return
                        await "".AppendPathSegment(requestUrl).PostJsonAsync(new
                            Zaldetor.Web.UI.Shared.Requests.EditProjectApiRequestDto()
                        { Project = project })
                        .ReceiveJson<Zaldetor.Web.UI.Shared.Responses.ProjectApiResponseDto>();
                },
                new Zaldetor.Web.UI.Shared.Responses.ProjectApiResponseDto() { ErrorCode = "Fail" },
                requestUrl: requestUrl);
    }

    /// <summary>
    /// Deletes by query string: id and projectOwnerId are added one at a time with SetQueryParam.
    /// SendAsync with HttpMethod.Delete is called without content, so no body is sent, and the
    /// reply is read as a plain ApiResponseDto.
    /// </summary>
    public async Task<Zaldetor.Web.UI.Shared.Responses.Base.ApiResponseDto> DeleteProjectArea(string id, string projectOwnerId)
    {
        var requestUrl = "api/project-area";       
        return await Execute(
                async () =>
                {
                    return
                        await "".AppendPathSegment(requestUrl).SetQueryParam("id", id)
                            .SetQueryParam("projectOwnerId", projectOwnerId)
                            .SendAsync(HttpMethod.Delete).ReceiveJson<Zaldetor.Web.UI.Shared.Responses.Base.ApiResponseDto>();
                },
                new Zaldetor.Web.UI.Shared.Responses.Base.ApiResponseDto() { ErrorCode = "Fail" },
                requestUrl: requestUrl);
    }

    /// <summary>
    /// Posts the area part with its owner id to api/project/create. Creating and deleting project
    /// areas therefore use different paths.
    /// </summary>
    public async Task<Zaldetor.Web.UI.Shared.Responses.Base.ApiResponseDto> CreateProjectArea(Zaldetor.Model.Projects.ProjectAreaPart projectAreaPart, string projectOwnerId)
    {
        var requestUrl = "api/project/create";       
        return await Execute(
                async () =>
                {
                    return
                        await "".AppendPathSegment(requestUrl)
                            .PostJsonAsync(new
                            Zaldetor.Web.UI.Shared.Requests.CreateProjectAreaPartApiRequestDto()
                            {
                                ProjectAreaPart = projectAreaPart,
                                ProjectOwnerId = projectOwnerId
                            }).ReceiveJson<Zaldetor.Web.UI.Shared.Responses.Base.ApiResponseDto>();
                },
                new Zaldetor.Web.UI.Shared.Responses.Base.ApiResponseDto() { ErrorCode = "Fail" },
                requestUrl: requestUrl);
    }
}

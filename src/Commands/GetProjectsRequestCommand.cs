/*
 * Queries one page of projects in short form from the project client API service, filtered by
 * lists of countries, statuses, period statuses and SDGs plus free search text. The handler passes
 * every filter unchanged in one call and wraps the reply. A null reply turns into a
 * ProjectsShortPaginateApiResponseDto whose ErrorCode is "Fail".
 */
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    public class GetProjectsRequestCommand : IRequest<DataCommandClientResponse<ProjectsShortPaginateApiResponseDto>>
    {
        /// <summary>
        /// The four filter lists are not required and not initialised, so each may be null unless
        /// the caller sets it. The handler forwards them without replacing null by an empty list.
        /// </summary>
        public List<string> Countries { get; set; }
        public List<string> Statuses { get; set; }
        public List<string> PeriodStatuses { get; set; }
        public List<string> SDGs { get; set; }
        public string SearchText { get; set; }
        /// <summary>
        /// Only Page and PageSize must be set. The rest of the query may stay unset.
        /// </summary>
        public required int Page { get; set; }
        public required int PageSize { get; set; }
    }

    public class GetProjectsRequestCommandHandler : IRequestHandler<GetProjectsRequestCommand, DataCommandClientResponse<ProjectsShortPaginateApiResponseDto>>
    {
        private readonly ClientApi.ProjectClientApiService projectClientApiService;

        public GetProjectsRequestCommandHandler(ClientApi.ProjectClientApiService projectClientApiService)
        {
            this.projectClientApiService = projectClientApiService;
        }

        public async Task<DataCommandClientResponse<ProjectsShortPaginateApiResponseDto>> Handle(GetProjectsRequestCommand req, CancellationToken cancellationToken)
        {
            var resp = new DataCommandClientResponse<ProjectsShortPaginateApiResponseDto> { Data = new ProjectsShortPaginateApiResponseDto { ErrorCode = "Fail" } };

            // List arguments go in the order Countries, Statuses, PeriodStatuses, SDGs, then
            // SearchText, Page and PageSize. All four lists share one type, so a swap compiles
            // silently.
            var res = await projectClientApiService.GetProjects(req.Countries, req.Statuses, req.PeriodStatuses, req.SDGs, req.SearchText, req.Page, req.PageSize);

            if (res == null)
            {
                // Returned only if the service gives back null.
                return resp;
            }

            return new DataCommandClientResponse<ProjectsShortPaginateApiResponseDto> { Data = res };
        }
    }
}

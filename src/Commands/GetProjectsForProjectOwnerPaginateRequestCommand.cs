/*
 * Requests one page of a project owner's projects, with no filters, from the project client API
 * service. The handler forwards UserId, Page and PageSize in one call and wraps the paginated
 * reply. A null reply becomes a ProjectsPaginateApiResponseDto whose ErrorCode is "Fail".
 */
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    public class GetProjectsProjectOwnerPaginateRequestCommand : IRequest<DataCommandClientResponse<ProjectsPaginateApiResponseDto>>
    {
        /// <summary>
        /// Required, yet not checked for empty before it is sent, unlike the owner id in the
        /// filtered owner query.
        /// </summary>
        public required string UserId { get; set; }
        /// <summary>
        /// Passed through as given, so paging rules such as whether the first page is 0 or 1 belong
        /// to the service.
        /// </summary>
        public required int Page { get; set; }
        public required int PageSize { get; set; }
    }

    public class GetProjectsProjectOwnerPaginateRequestCommandHandler : IRequestHandler<GetProjectsProjectOwnerPaginateRequestCommand, DataCommandClientResponse<ProjectsPaginateApiResponseDto>>
    {
        private readonly ClientApi.ProjectClientApiService projectClientApiService;

        public GetProjectsProjectOwnerPaginateRequestCommandHandler(ClientApi.ProjectClientApiService projectClientApiService)
        {
            this.projectClientApiService = projectClientApiService;
        }

        public async Task<DataCommandClientResponse<ProjectsPaginateApiResponseDto>> Handle(GetProjectsProjectOwnerPaginateRequestCommand req, CancellationToken cancellationToken)
        {
            var resp = new DataCommandClientResponse<ProjectsPaginateApiResponseDto> { Data = new ProjectsPaginateApiResponseDto { ErrorCode = "Fail" } };

            // Calls GetProjectsForProjectOwnerPaginate, which takes only the user and paging
            // values.
            var res = await projectClientApiService.GetProjectsForProjectOwnerPaginate(req.UserId, req.Page, req.PageSize);

            if (res == null)
            {
                return resp;
            }

            // A non-null page is returned unchanged.
            return new DataCommandClientResponse<ProjectsPaginateApiResponseDto> { Data = res };
        }
    }
}

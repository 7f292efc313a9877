/*
 * Requests one page of projects for an auditor user from the project client API service and wraps
 * the paginated reply. The handler forwards the user id and paging values unchanged in one call. A
 * null reply turns into a ProjectsPaginateApiResponseDto whose ErrorCode is "Fail".
 */
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    public class GetProjectsForAuditorRequestCommand : IRequest<DataCommandClientResponse<ProjectsPaginateApiResponseDto>>
    {
        public required string UserId { get; set; }
        /// <summary>
        /// Page and PageSize are required but not range-checked here, so the service alone decides
        /// how values such as 0 or a negative size are treated.
        /// </summary>
        public required int Page { get; set; }
        public required int PageSize { get; set; }
    }

    public class GetProjectsForAuditorRequestCommandHandler : IRequestHandler<GetProjectsForAuditorRequestCommand, DataCommandClientResponse<ProjectsPaginateApiResponseDto>>
    {
        private readonly ClientApi.ProjectClientApiService projectClientApiService;

        public GetProjectsForAuditorRequestCommandHandler(ClientApi.ProjectClientApiService projectClientApiService)
        {
            this.projectClientApiService = projectClientApiService;
        }

        public async Task<DataCommandClientResponse<ProjectsPaginateApiResponseDto>> Handle(GetProjectsForAuditorRequestCommand req, CancellationToken cancellationToken)
        {
            var resp = new DataCommandClientResponse<ProjectsPaginateApiResponseDto> { Data = new ProjectsPaginateApiResponseDto { ErrorCode = "Fail" } };

            // Arguments keep the order UserId, Page, PageSize.
            var res = await projectClientApiService.GetProjectsForAuditor(req.UserId, req.Page, req.PageSize);

            if (res == null)
            {
                // Returned only for a null reply.
                return resp;
            }

            // A non-null page is passed back unchanged.
            return new DataCommandClientResponse<ProjectsPaginateApiResponseDto> { Data = res };
        }
    }
}

/*
 * Requests one page of a project owner's projects, filtered by status and search text, from the
 * project client API service. The handler first refuses a missing owner id without a service call.
 * Otherwise it forwards the filters and paging values and wraps the reply, with a prepared "Fail"
 * response standing in for a null reply.
 */
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    public class GetProjectsProjectOwnerRequestCommand : IRequest<DataCommandClientResponse<ProjectsPaginateApiResponseDto>>
    {
        /// <summary>
        /// Not required on the command, so the handler itself guards against null or empty before
        /// using it.
        /// </summary>
        public string ProjectOwnerId { get; set; }
        /// <summary>
        /// Status and SearhText may be null and are forwarded without checks.
        /// </summary>
        public string Status { get; set; }
        public string SearhText { get; set; }
        public required int Page { get; set; }
        public required int PageSize { get; set; }
    }

    public class GetProjectsProjectOwnerRequestCommandHandler : IRequestHandler<GetProjectsProjectOwnerRequestCommand, DataCommandClientResponse<ProjectsPaginateApiResponseDto>>
    {
        private readonly ClientApi.ProjectClientApiService projectClientApiService;

        public GetProjectsProjectOwnerRequestCommandHandler(ClientApi.ProjectClientApiService projectClientApiService)
        {
            this.projectClientApiService = projectClientApiService;
        }

        public async Task<DataCommandClientResponse<ProjectsPaginateApiResponseDto>> Handle(GetProjectsProjectOwnerRequestCommand req, CancellationToken cancellationToken)
        {
            // Shared by both early exits: a missing owner id and a null service reply.
            var resp = new DataCommandClientResponse<ProjectsPaginateApiResponseDto> { Data = new ProjectsPaginateApiResponseDto { ErrorCode = "Fail" } };

            // A null or empty owner id returns the "Fail" response immediately, so no request is
            // made.
            if (string.IsNullOrEmpty(req.ProjectOwnerId))
            {
                return resp;
            }

            // Arguments run ProjectOwnerId, Status, SearhText, Page, PageSize. The three strings
            // are positional, so their order must match the service.
            var res = await projectClientApiService.GetProjectsForProjectOwner(req.ProjectOwnerId, req.Status, req.SearhText, req.Page, req.PageSize);

            if (res == null)
            {
                return resp;
            }

            // A non-null page is wrapped as is.
            return new DataCommandClientResponse<ProjectsPaginateApiResponseDto> { Data = res };
        }
    }
}

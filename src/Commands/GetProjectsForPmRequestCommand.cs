/*
 * Requests one page of projects for a project-manager user, optionally filtered, from the project
 * client API service. The handler maps the command's values onto GetProjectsForProgramManager in
 * one call and wraps the paginated reply. A null reply is replaced by a prepared response whose
 * ErrorCode is "Fail".
 */
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    public class GetProjectsForProjectManagerRequestCommand : IRequest<DataCommandClientResponse<ProjectsPaginateApiResponseDto>>
    {
        public required string UserId { get; set; }
        /// <summary>
        /// Country, User, Status and SearhText are not required, so any of them may be null when
        /// the command is created.
        /// </summary>
        public string Country { get; set; }
        public string User { get; set; }
        public string Status { get; set; }
        public string SearhText { get; set; }
        /// <summary>
        /// Forwarded without range checks, so the service decides how out-of-range values are
        /// treated.
        /// </summary>
        public required int Page { get; set; }
        public required int PageSize { get; set; }
    }

    public class GetProjectsForProjectManagerRequestCommandHandler : IRequestHandler<GetProjectsForProjectManagerRequestCommand, DataCommandClientResponse<ProjectsPaginateApiResponseDto>>
    {
        private readonly ClientApi.ProjectClientApiService projectClientApiService;

        public GetProjectsForProjectManagerRequestCommandHandler(ClientApi.ProjectClientApiService projectClientApiService)
        {
            this.projectClientApiService = projectClientApiService;
        }

        public async Task<DataCommandClientResponse<ProjectsPaginateApiResponseDto>> Handle(GetProjectsForProjectManagerRequestCommand req, CancellationToken cancellationToken)
        {
            var resp = new DataCommandClientResponse<ProjectsPaginateApiResponseDto> { Data = new ProjectsPaginateApiResponseDto { ErrorCode = "Fail" } };

            // Positional arguments run UserId, Country, Status, SearhText, Page, PageSize. Since
            // four of them are strings, reordering still compiles but filters on the wrong field.
            var res = await projectClientApiService.GetProjectsForProgramManager(req.UserId, req.Country, req.Status, req.SearhText, req.Page, req.PageSize);

            if (res == null)
            {
                // Returned only when the service yields null.
                return resp;
            }

            return new DataCommandClientResponse<ProjectsPaginateApiResponseDto> { Data = res };
        }
    }
}

/*
 * Handles CreateProjectPmAccessRequestCommand by passing its ProjectPmAccess and Project values to
 * the PM access client API service and wrapping the reply. Unlike the project-area handlers, it
 * builds the "Fail" fallback only after the service returns null, so nothing extra is created on
 * success.
 */
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    public class CreateProjectPmAccessRequestCommandHandler : IRequestHandler<CreateProjectPmAccessRequestCommand, DataCommandClientResponse<ProjectPmAccessApiResponseDto>>
    {
        private readonly ClientApi.ProjectPMAccessClientApiService projectPmAccessClientApiService;

        public CreateProjectPmAccessRequestCommandHandler(ClientApi.ProjectPMAccessClientApiService projectPmAccessClientApiService)
        {
            this.projectPmAccessClientApiService = projectPmAccessClientApiService;
        }

        public async Task<DataCommandClientResponse<ProjectPmAccessApiResponseDto>> Handle(CreateProjectPmAccessRequestCommand req, CancellationToken cancellationToken)
        {
            var resp = await projectPmAccessClientApiService.CreateProjectPmAccess(req.ProjectPmAccess, req.Project);

            if (resp == null)
            {
                // A null reply becomes a ProjectPmAccessApiResponseDto with ErrorCode "Fail", so
                // Data is never null for the caller.
                return new DataCommandClientResponse<ProjectPmAccessApiResponseDto> { Data = new ProjectPmAccessApiResponseDto { ErrorCode = "Fail" } };
            }

            // Any non-null reply, including one holding an error code, is passed through as is.
            return new DataCommandClientResponse<ProjectPmAccessApiResponseDto> { Data = resp };
        }
    }
}

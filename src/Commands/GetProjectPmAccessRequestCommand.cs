/*
 * Looks up the PM access record for one PM on one project through the PM access client API service
 * and wraps the reply. Both ids are required on the command. The handler makes one call and turns
 * a null reply into a response whose ErrorCode is "Fail".
 */
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    public class GetProjectPMAccessRequestCommand : IRequest<DataCommandClientResponse<ProjectPmAccessApiResponseDto>>
    {
        /// <summary>
        /// Goes to GetProjectPMAccess as the first argument, followed by ProjectId. Both are
        /// strings, so reversing them still compiles but queries the wrong pair.
        /// </summary>
        public required string PmId { get; set; }
        public required string ProjectId { get; set; }
    }

    public class GetProjectPMAccessRequestCommandHandler : IRequestHandler<GetProjectPMAccessRequestCommand, DataCommandClientResponse<ProjectPmAccessApiResponseDto>>
    {
        private readonly ClientApi.ProjectPMAccessClientApiService projectPMAccessClientApiService;

        public GetProjectPMAccessRequestCommandHandler(ClientApi.ProjectPMAccessClientApiService projectPMAccessClientApiService)
        {
            this.projectPMAccessClientApiService = projectPMAccessClientApiService;
        }

        public async Task<DataCommandClientResponse<ProjectPmAccessApiResponseDto>> Handle(GetProjectPMAccessRequestCommand req, CancellationToken cancellationToken)
        {
            var resp = await projectPMAccessClientApiService.GetProjectPMAccess(req.PmId, req.ProjectId);

            if (resp == null)
            {
                // Built only after the service returns null.
                return new DataCommandClientResponse<ProjectPmAccessApiResponseDto> { Data = new ProjectPmAccessApiResponseDto { ErrorCode = "Fail" } };
            }

            // A non-null reply, whatever its ErrorCode, is wrapped without further checks.
            return new DataCommandClientResponse<ProjectPmAccessApiResponseDto> { Data = resp };
        }
    }
}

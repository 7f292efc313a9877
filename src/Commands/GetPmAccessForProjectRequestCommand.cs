/*
 * Fetches the PM access list of one project from the PM access client API service and wraps it for
 * the MediatR caller. The handler makes one call keyed only by ProjectId. A null reply is replaced
 * by a ProjectPMAccessListApiResponseDto whose ErrorCode is "Fail", so the caller can branch on
 * ErrorCode instead of null.
 */
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    public class GetPmAccessForProjectRequestCommand : IRequest<DataCommandClientResponse<ProjectPMAccessListApiResponseDto>>
    {
        /// <summary>
        /// Not marked required and not checked by the handler, so a null or empty value goes
        /// straight to GetProjectPMAccessByProject.
        /// </summary>
        public string ProjectId { get; set; }
    }

    public class GetPmAccessForProjectRequestCommandHandler : IRequestHandler<GetPmAccessForProjectRequestCommand, DataCommandClientResponse<ProjectPMAccessListApiResponseDto>>
    {
        private readonly ClientApi.ProjectPMAccessClientApiService projectPMAccessClientApiService;

        public GetPmAccessForProjectRequestCommandHandler(ClientApi.ProjectPMAccessClientApiService projectPMAccessClientApiService)
        {
            this.projectPMAccessClientApiService = projectPMAccessClientApiService;
        }

        public async Task<DataCommandClientResponse<ProjectPMAccessListApiResponseDto>> Handle(GetPmAccessForProjectRequestCommand req, CancellationToken cancellationToken)
        {
            var resp = await projectPMAccessClientApiService.GetProjectPMAccessByProject(req.ProjectId);

            if (resp == null)
            {
                // Fallback built only when the service call yields null.
                return new DataCommandClientResponse<ProjectPMAccessListApiResponseDto> { Data = new ProjectPMAccessListApiResponseDto { ErrorCode = "Fail" } };
            }

            // A non-null list reply is handed back unchanged.
            return new DataCommandClientResponse<ProjectPMAccessListApiResponseDto> { Data = resp };
        }
    }
}

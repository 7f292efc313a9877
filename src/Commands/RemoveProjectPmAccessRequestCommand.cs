/*
 * Removes one PM access entry of a project through the PM access client API service and wraps the
 * reply for the MediatR caller. The handler makes a single call. It creates the "Fail" response
 * only after that call returns null, so Data is never null for the caller.
 */
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    public class RemoveProjectPMAccessRequestCommand : IRequest<DataCommandClientResponse<ApiResponseDto>>
    {
        /// <summary>
        /// Neither Id nor ProjectId is required, and the handler forwards both without checking for
        /// null or empty.
        /// </summary>
        public string Id { get; set; }
        public string ProjectId { get; set; }
    }

    public class RemoveProjectPMAccessRequestCommandHandler : IRequestHandler<RemoveProjectPMAccessRequestCommand, DataCommandClientResponse<ApiResponseDto>>
    {
        private readonly ClientApi.ProjectPMAccessClientApiService projectPMAccessClientApiService;

        public RemoveProjectPMAccessRequestCommandHandler(ClientApi.ProjectPMAccessClientApiService projectPMAccessClientApiService)
        {
            this.projectPMAccessClientApiService = projectPMAccessClientApiService;
        }

        public async Task<DataCommandClientResponse<ApiResponseDto>> Handle(RemoveProjectPMAccessRequestCommand req, CancellationToken cancellationToken)
        {
            // Id goes first and ProjectId second. Swapping these two strings still compiles but
            // targets the wrong entry.
            var resp = await projectPMAccessClientApiService.RemoveProjectPMAccess(req.Id, req.ProjectId);

            if (resp == null)
            {
                return new DataCommandClientResponse<ApiResponseDto> { Data = new ApiResponseDto { ErrorCode = "Fail" } };
            }

            // A non-null reply, even one with its own error code, is wrapped as is.
            return new DataCommandClientResponse<ApiResponseDto> { Data = resp };
        }
    }
}

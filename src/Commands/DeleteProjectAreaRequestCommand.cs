/*
 * Sends a project-area delete for one area id and owner id to the project client API service, then
 * wraps the reply. The handler does one service call, and a null reply is turned into a response
 * whose ErrorCode is "Fail".
 */
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    public class DeleteProjectAreaRequestCommand : IRequest<DataCommandClientResponse<ApiResponseDto>>
    {
        /// <summary>
        /// Passed to DeleteProjectArea before ProjectOwnerId. Both are strings, so swapping them
        /// still compiles but sends the wrong values.
        /// </summary>
        public required string Id { get; set; }
        public required string ProjectOwnerId { get; set; }
    }

    public class DeleteProjectAreaRequestCommandHandler : IRequestHandler<DeleteProjectAreaRequestCommand, DataCommandClientResponse<ApiResponseDto>>
    {
        private readonly ClientApi.ProjectClientApiService projectClientApiService;

        public DeleteProjectAreaRequestCommandHandler(ClientApi.ProjectClientApiService projectClientApiService)
        {
            this.projectClientApiService = projectClientApiService;
        }

        public async Task<DataCommandClientResponse<ApiResponseDto>> Handle(DeleteProjectAreaRequestCommand req, CancellationToken cancellationToken)
        {
            // Prepared up front and used only when the service returns null.
            var resp = new DataCommandClientResponse<ApiResponseDto> { Data = new ApiResponseDto { ErrorCode = "Fail" } };

            var res = await projectClientApiService.DeleteProjectArea(req.Id, req.ProjectOwnerId);

            if (res == null)
            {
                return resp;
            }


            // A non-null reply is returned unchanged, whatever its own error code says.
            return new DataCommandClientResponse<ApiResponseDto> { Data = res };
        }
    }
}

/*
 * Asks the project client API service to create a project area for a given owner and hands the
 * reply back through MediatR. MediatR routes a CreateProjectAreaRequestCommand to the handler
 * below because its generic arguments match the request and its response type. The handler makes
 * one service call and swaps a null reply for an error response, so Data in the result is never
 * null.
 */
using Zaldetor.Model.Projects;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    public class CreateProjectAreaRequestCommand : IRequest<DataCommandClientResponse<ApiResponseDto>>
    {
        public required string ProjectOwnerId { get; set; }
        public required ProjectAreaPart ProjectAreaPart { get; set; }
    }

    public class CreateProjectAreaRequestCommandHandler : IRequestHandler<CreateProjectAreaRequestCommand, DataCommandClientResponse<ApiResponseDto>>
    {
        private readonly ClientApi.ProjectClientApiService projectClientApiService;

        public CreateProjectAreaRequestCommandHandler(ClientApi.ProjectClientApiService projectClientApiService)
        {
            this.projectClientApiService = projectClientApiService;
        }

        public async Task<DataCommandClientResponse<ApiResponseDto>> Handle(CreateProjectAreaRequestCommand req, CancellationToken cancellationToken)
        {
            // Built before the call and returned only when the service replies with null.
            var resp = new DataCommandClientResponse<ApiResponseDto> { Data = new ApiResponseDto { ErrorCode = "Fail" } };

            var res = await projectClientApiService.CreateProjectArea(req.ProjectAreaPart, req.ProjectOwnerId);

            if (res == null)
            {
                return resp;
            }


            // A non-null reply is wrapped unchanged, even if it carries its own error code,
            // because this handler does not inspect it.
            return new DataCommandClientResponse<ApiResponseDto> { Data = res };
        }
    }
}

/*
 * Retrieves one project by id and owner id through the project client API service. The handler
 * first rejects a missing owner id without calling the service. It then wraps the service reply,
 * falling back to a prepared "Fail" response when the reply is null.
 */
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    public class GetProjectRequestCommand : IRequest<DataCommandClientResponse<ProjectApiResponseDto>>
    {
        public string ProjectId { get; set; }
        public string ProjectOwnerId { get; set; }
    }

    public class GetProjectRequestCommandHandler : IRequestHandler<GetProjectRequestCommand, DataCommandClientResponse<ProjectApiResponseDto>>
    {
        private readonly ClientApi.ProjectClientApiService projectClientApiService;

        public GetProjectRequestCommandHandler(ClientApi.ProjectClientApiService projectClientApiService)
        {
            this.projectClientApiService = projectClientApiService;
        }

        public async Task<DataCommandClientResponse<ProjectApiResponseDto>> Handle(GetProjectRequestCommand req, CancellationToken cancellationToken)
        {
            // Shared by both early exits: a missing owner id and a null service reply.
            var resp = new DataCommandClientResponse<ProjectApiResponseDto> { Data = new ProjectApiResponseDto { ErrorCode = "Fail" } };

            // A null or empty ProjectOwnerId returns the "Fail" response before any service call.
            // ProjectId gets no such check and is forwarded as given.
            if (string.IsNullOrEmpty(req.ProjectOwnerId))
            {
                return resp;
            }

            // ProjectId goes first and ProjectOwnerId second.
            var res = await projectClientApiService.GetProject(req.ProjectId, req.ProjectOwnerId);

            if (res == null)
            {
                return resp;
            }

            // A non-null reply is wrapped as is.
            return new DataCommandClientResponse<ProjectApiResponseDto> { Data = res };
        }
    }
}

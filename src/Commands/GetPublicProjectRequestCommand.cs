/*
 * Retrieves the public form of one project through the project client API service. The handler
 * rejects a missing owner id before any call, then forwards ProjectId and ProjectOwnerId to
 * GetPublicProject. It wraps the reply, substituting a "Fail" response when the reply is null.
 */
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    public class GetPublicProjectRequestCommand : IRequest<DataCommandClientResponse<PublicProjectApiResponseDto>>
    {
        /// <summary>
        /// ProjectId and ProjectOwnerId are not required. Only the owner id is checked by the
        /// handler.
        /// </summary>
        public string ProjectId { get; set; }
        public string ProjectOwnerId { get; set; }
    }

    public class GetPublicProjectRequestCommandHandler : IRequestHandler<GetPublicProjectRequestCommand, DataCommandClientResponse<PublicProjectApiResponseDto>>
    {
        private readonly ClientApi.ProjectClientApiService projectClientApiService;

        public GetPublicProjectRequestCommandHandler(ClientApi.ProjectClientApiService projectClientApiService)
        {
            this.projectClientApiService = projectClientApiService;
        }

        public async Task<DataCommandClientResponse<PublicProjectApiResponseDto>> Handle(GetPublicProjectRequestCommand req, CancellationToken cancellationToken)
        {
            // Shared by both early exits: a missing owner id and a null service reply.
            var resp = new DataCommandClientResponse<PublicProjectApiResponseDto> { Data = new PublicProjectApiResponseDto { ErrorCode = "Fail" } };

            // A null or empty owner id ends the request with the "Fail" response and skips the
            // service.
            if (string.IsNullOrEmpty(req.ProjectOwnerId))
            {
                return resp;
            }

            // ProjectId goes first and the owner id second.
            var res = await projectClientApiService.GetPublicProject(req.ProjectId, req.ProjectOwnerId);

            if (res == null)
            {
                return resp;
            }

            // A non-null reply is passed back unchanged, whatever its own error code says.
            return new DataCommandClientResponse<PublicProjectApiResponseDto> { Data = res };
        }
    }
}

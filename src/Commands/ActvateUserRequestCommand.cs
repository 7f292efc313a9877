/*
 * Sends a user activation change, with a host URL, through UserClientApiService and wraps the
 * FileApiResponseDto it returns, putting a "Fail" DTO in its place when the result is null.
 */
using MediatR;
using Microsoft.Extensions.Configuration;
using Microsoft.JSInterop;
using System.Linq.Expressions;
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Requests;
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Web.UI.Shared.Responses;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    /// <summary>
    /// Its response type is FileApiResponseDto rather than the plain ApiResponseDto used for
    /// contractor-office activation.
    /// </summary>
    public class ActvateUserRequestCommand : IRequest<DataCommandClientResponse<FileApiResponseDto>>
    {
        public required string UserId { get; set; }
        public required bool Activate { get; set; }
        /// <summary>
        /// Because it is required, every object initializer must set it; it becomes the third
        /// argument of ActivateUser.
        /// </summary>
        public required string HostUrl { get; set; }
    }

    /// <summary>
    /// ActvateUserRequestCommand Handler
    /// </summary>
    public class ActvateUserRequestCommandHandler : IRequestHandler<ActvateUserRequestCommand, DataCommandClientResponse<FileApiResponseDto>>
    {
        private readonly UserClientApiService userClientApiService;

        public ActvateUserRequestCommandHandler(
            UserClientApiService userClientApiService)
        {
            this.userClientApiService = userClientApiService;
        }

        /// <summary>
        /// Handler
        /// </summary>
        public async Task<DataCommandClientResponse<FileApiResponseDto>> Handle(ActvateUserRequestCommand req, CancellationToken cancellationToken)
        {
            // Arguments are passed positionally in the order UserId, Activate, HostUrl, with no
            // validation in the handler.
            var response = await this.userClientApiService.ActivateUser(req.UserId, req.Activate, req.HostUrl);

            // A null from the client yields a FileApiResponseDto whose ErrorCode is "Fail";
            // otherwise the client's DTO is wrapped unchanged.
            if (response == null)
            {
                return new DataCommandClientResponse<FileApiResponseDto>
                {
                    Data = new FileApiResponseDto
                    {
                        ErrorCode = "Fail"
                    }
                };
            }

            return new DataCommandClientResponse<FileApiResponseDto>
            {
                Data = response
            };
        }
    }
}

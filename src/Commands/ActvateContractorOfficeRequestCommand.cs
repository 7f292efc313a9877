/*
 * Turns a contractor-office activation request into one call on UserClientApiService and always
 * returns a wrapper with a non-null ApiResponseDto in Data, using a DTO with ErrorCode "Fail" when
 * the client returns null.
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
    /// MediatR request; its generic argument pairs it with the handler below, which MediatR
    /// resolves and runs when the command is sent.
    /// </summary>
    public class ActvateContractorOfficeRequestCommand : IRequest<DataCommandClientResponse<ApiResponseDto>>
    {
        public required string ContractorOfficeId { get; set; }
        /// <summary>
        /// Forwarded unchanged as the second argument of ActivateContractorOffice; the handler
        /// never branches on it.
        /// </summary>
        public required bool Activate { get; set; }

    }

    /// <summary>
    /// ActvateContractorOfficeRequestCommand Handler
    /// </summary>
    public class ActvateContractorOfficeRequestCommandHandler : IRequestHandler<ActvateContractorOfficeRequestCommand, DataCommandClientResponse<ApiResponseDto>>
    {
        private readonly UserClientApiService userClientApiService;

        public ActvateContractorOfficeRequestCommandHandler(
            UserClientApiService userClientApiService)
        {
            this.userClientApiService = userClientApiService;
        }

        /// <summary>
        /// Handler
        /// </summary>
        public async Task<DataCommandClientResponse<ApiResponseDto>> Handle(ActvateContractorOfficeRequestCommand req, CancellationToken cancellationToken)
        {
            // Both fields go straight to the client with no checks here, so an empty id reaches
            // the API as is.
            var response = await this.userClientApiService.ActivateContractorOffice(req.ContractorOfficeId, req.Activate);

            // A null result becomes a fresh DTO with ErrorCode "Fail", so Data is never null on
            // return and callers can test ErrorCode alone.
            if (response == null)
            {
                return new DataCommandClientResponse<ApiResponseDto>
                {
                    Data = new ApiResponseDto
                    {
                        ErrorCode = "Fail"
                    }
                };
            }

            return new DataCommandClientResponse<ApiResponseDto>
            {
                Data = response
            };
        }
    }
}

/*
 * Rejects an interest application with a reason by calling PIAFClientApiService.RejectPIAF from a
 * MediatR handler. A null result is wrapped as Data with ErrorCode "Fail"; any other result is
 * wrapped as Data unchanged.
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;
using System;
using System.Threading.Tasks;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    public class RejectPIAFRequestCommand : IRequest<DataCommandClientResponse<ApiResponseDto>>
    {
        public required string ApplicationId { get; set; }
        /// <summary>
        /// Must be set when the command is created, but an empty reason is not rejected here and is
        /// passed on as given.
        /// </summary>
        public required string RejectionReason { get; set; }
    }

    public class RejectPIAFRequestCommandHandler :
        IRequestHandler<RejectPIAFRequestCommand, DataCommandClientResponse<ApiResponseDto>>
    {
        private readonly PIAFClientApiService piafClientApiService;

        public RejectPIAFRequestCommandHandler(PIAFClientApiService piafClientApiService)
        {
            this.piafClientApiService = piafClientApiService;
        }

        public async Task<DataCommandClientResponse<ApiResponseDto>> Handle(RejectPIAFRequestCommand req,
            CancellationToken cancellationToken)
        {
            var result = await piafClientApiService.RejectPIAF(req.ApplicationId, req.RejectionReason);

            // Unlike the create and get handlers for applications, IsSuccess is not checked, so an
            // unsuccessful non-null reply reaches the caller with its own error details.
            if (result == null)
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
                Data = result
            };
        }
    }
}

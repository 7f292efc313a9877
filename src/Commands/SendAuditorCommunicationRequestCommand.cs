/*
 * Sends an auditor communication through a MediatR request and its handler. The handler passes the
 * Communication and an IsAuditor flag to CreditClaimClientApiService.SendCommunication and wraps
 * the reply in a DataCommandClientResponse. A null reply is replaced by an ApiResponseDto with
 * ErrorCode "Fail".
 */
using Zaldetor.Model.CreditClaims.Communication;
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands;

public class SendAuditorCommunicationRequestCommand : IRequest<DataCommandClientResponse<ApiResponseDto>>
{
    public required AuditorCommunication Communication { get; set; }
    /// <summary>
    /// Unlike the create and edit requests, this request also requires IsAuditor, which goes to
    /// SendCommunication with the communication.
    /// </summary>
    public required bool IsAuditor { get; set; }
}

public class SendAuditorCommunicationRequestCommandHandler : IRequestHandler<SendAuditorCommunicationRequestCommand, DataCommandClientResponse<ApiResponseDto>>
{
    private readonly CreditClaimClientApiService creditClaimClientApiService;

    public SendAuditorCommunicationRequestCommandHandler(CreditClaimClientApiService creditClaimClientApiService)
    {
        this.creditClaimClientApiService = creditClaimClientApiService;
    }

    public async Task<DataCommandClientResponse<ApiResponseDto>> Handle(SendAuditorCommunicationRequestCommand req, CancellationToken cancellationToken)
    {
        var apiResponseDto = await creditClaimClientApiService.SendCommunication(req.Communication, req.IsAuditor);

        // The failure DTO keeps Data non-null, so callers can check ErrorCode directly.
        if (apiResponseDto is null)
        {
            return new DataCommandClientResponse<ApiResponseDto>() {
                Data = new ApiResponseDto() { ErrorCode = "Fail" }
            };
        }

        return new DataCommandClientResponse<ApiResponseDto>() { Data = apiResponseDto };
    }
}

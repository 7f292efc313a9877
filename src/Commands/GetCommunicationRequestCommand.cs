/*
 * Loads a single communication of a claim. The handler passes ClaimId, CommunicationId and an
 * optional MessageId to CreditClaimClientApiService.GetCommunication and wraps the reply in a
 * DataCommandClientResponse. A null reply is replaced by a CommunicationApiResponseDto with
 * ErrorCode "Fail".
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands;

public class GetCommunicationRequestCommand : IRequest<DataCommandClientResponse<CommunicationApiResponseDto>>
{
    public required string ClaimId {get;set;}
    public required string CommunicationId {get;set;}
    /// <summary>
    /// Only MessageId is optional. When it is unset, null is passed to GetCommunication as its
    /// third argument.
    /// </summary>
    public string? MessageId {get;set;}
}

public class GetCommunicationRequestCommandHandler : IRequestHandler<GetCommunicationRequestCommand, DataCommandClientResponse<CommunicationApiResponseDto>>
{
    private readonly CreditClaimClientApiService creditClaimClientApiService;

    public GetCommunicationRequestCommandHandler(CreditClaimClientApiService creditClaimClientApiService)
    {
        this.creditClaimClientApiService = creditClaimClientApiService;
    }

    public async Task<DataCommandClientResponse<CommunicationApiResponseDto>> Handle(GetCommunicationRequestCommand req, CancellationToken cancellationToken)
    {
        var apiResponseDto = await creditClaimClientApiService.GetCommunication(req.ClaimId, req.CommunicationId, req.MessageId);

        // The failure DTO carries nothing but the error code, so its other members keep their
        // defaults.
        if (apiResponseDto is null)
        {
            return new DataCommandClientResponse<CommunicationApiResponseDto>() {
                Data = new CommunicationApiResponseDto() { ErrorCode = "Fail" }
            };
        }

        return new DataCommandClientResponse<CommunicationApiResponseDto>() { Data = apiResponseDto };
    }
}

/*
 * Loads one page of a claim's communications. The handler passes Page, PageSize, ClaimId and
 * IsDraft to CreditClaimClientApiService.GetCommunications and wraps the reply in a
 * DataCommandClientResponse. A null reply becomes a CommunicationsApiResponseDto with ErrorCode
 * "Fail".
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands;

public class GetCommunicationsRequestCommand : IRequest<DataCommandClientResponse<CommunicationsApiResponseDto>> {
    public required string ClaimId { get; set; }
    /// <summary>
    /// Page and PageSize are required and go to GetCommunications ahead of ClaimId. No range check
    /// is done here, so zero or negative values reach the service unchanged.
    /// </summary>
    public required int Page { get; set; }
    public required int PageSize { get; set; }
    /// <summary>
    /// Defaults to false, so the service receives false unless a caller sets this property.
    /// </summary>
    public bool IsDraft { get; set; } = false;
}

public class GetCommunicationsRequestCommandHandler : IRequestHandler<GetCommunicationsRequestCommand, DataCommandClientResponse<CommunicationsApiResponseDto>> {
    private readonly CreditClaimClientApiService creditClaimClientApiService;

    public GetCommunicationsRequestCommandHandler(CreditClaimClientApiService creditClaimClientApiService) {
        this.creditClaimClientApiService = creditClaimClientApiService;
    }

    public async Task<DataCommandClientResponse<CommunicationsApiResponseDto>> Handle(GetCommunicationsRequestCommand req, CancellationToken cancellationToken) {
        var apiResponseDto = await creditClaimClientApiService.GetCommunications(req.Page, req.PageSize, req.ClaimId, req.IsDraft);

        if(apiResponseDto is null) {
            return new DataCommandClientResponse<CommunicationsApiResponseDto>() {
                Data = new CommunicationsApiResponseDto() { ErrorCode = "Fail" }
            };
        }

        return new DataCommandClientResponse<CommunicationsApiResponseDto>() { Data = apiResponseDto };
    }
}

/*
 * Removes an attachment from a communication. The handler forwards ClaimId, CommunicationId, Path
 * and IsAuditor to CreditClaimClientApiService.RemoveCommunicationAttachement and wraps the
 * returned CommunicationApiResponseDto in a DataCommandClientResponse. A null reply is replaced by
 * a CommunicationApiResponseDto with ErrorCode "Fail".
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands;

public class RemoveCommunicationAttachementRequestCommand : IRequest<DataCommandClientResponse<CommunicationApiResponseDto>> {
    public required string ClaimId { get; set; }
    public required string CommunicationId { get; set; }
    /// <summary>
    /// Path and IsAuditor are required like the two IDs. All four values go to
    /// RemoveCommunicationAttachement in declaration order, so reordering the call's arguments
    /// would mismatch them.
    /// </summary>
    public required string Path { get; set; }
    public required bool IsAuditor { get; set; }
}

public class RemoveCommunicationAttachementRequestCommandHandler : IRequestHandler<RemoveCommunicationAttachementRequestCommand, DataCommandClientResponse<CommunicationApiResponseDto>> {
    private readonly CreditClaimClientApiService creditClaimClientApiService;

    public RemoveCommunicationAttachementRequestCommandHandler(CreditClaimClientApiService creditClaimClientApiService) {
        this.creditClaimClientApiService = creditClaimClientApiService;
    }

    public async Task<DataCommandClientResponse<CommunicationApiResponseDto>> Handle(RemoveCommunicationAttachementRequestCommand req, CancellationToken cancellationToken) {
        var apiResponseDto = await creditClaimClientApiService.RemoveCommunicationAttachement(req.ClaimId, req.CommunicationId, req.Path, req.IsAuditor);

        // A null reply becomes a failure DTO instead of a null Data.
        if(apiResponseDto is null) {
            return new DataCommandClientResponse<CommunicationApiResponseDto>() {
                Data = new CommunicationApiResponseDto() { ErrorCode = "Fail" }
            };
        }

        return new DataCommandClientResponse<CommunicationApiResponseDto>() { Data = apiResponseDto };
    }
}

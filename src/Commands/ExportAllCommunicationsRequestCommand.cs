/*
 * Requests an export of every communication for a claim. The handler sends ClaimId,
 * ProgramManagerId and AuditorId to CreditClaimClientApiService.ExportAllAsync and wraps the
 * resulting FileApiResponseDto in a DataCommandClientResponse. A null reply becomes a
 * FileApiResponseDto holding only ErrorCode "Fail".
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands;

public class ExportAllCommunicationsRequestCommand : IRequest<DataCommandClientResponse<FileApiResponseDto>>
{
    /// <summary>
    /// All three IDs are required and are passed to ExportAllAsync in the order ClaimId,
    /// ProgramManagerId, AuditorId.
    /// </summary>
    public required string ClaimId { get; set; }
    public required string ProgramManagerId { get; set; }
    public required string AuditorId { get; set; }
}

public class ExportAllCommunicationsRequestCommandHandler : IRequestHandler<ExportAllCommunicationsRequestCommand, DataCommandClientResponse<FileApiResponseDto>>
{
    private readonly CreditClaimClientApiService creditClaimClientApiService;

    public ExportAllCommunicationsRequestCommandHandler(CreditClaimClientApiService creditClaimClientApiService)
    {
        this.creditClaimClientApiService = creditClaimClientApiService;
    }

    public async Task<DataCommandClientResponse<FileApiResponseDto>> Handle(ExportAllCommunicationsRequestCommand req, CancellationToken cancellationToken)
    {
        var apiResponseDto = await creditClaimClientApiService.ExportAllAsync(req.ClaimId, req.ProgramManagerId, req.AuditorId);

        // The failure DTO sets nothing but ErrorCode, so callers need to check ErrorCode before
        // using the rest of the DTO.
        if (apiResponseDto is null) {
            return new DataCommandClientResponse<FileApiResponseDto>() {
                Data = new FileApiResponseDto() { ErrorCode = "Fail" }
            };
        }

        return new DataCommandClientResponse<FileApiResponseDto>() { Data = apiResponseDto };
    }
}

/*
 * Saves changes to a credit claim through a MediatR request and its handler. The handler passes
 * the claim and a SendEmail flag to CreditClaimClientApiService.Edit and wraps the reply in a
 * DataCommandClientResponse. A null reply is replaced by an ApiResponseDto with ErrorCode "Fail".
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;
using Zaldetor.Model.CreditClaims;

namespace Zaldetor.Web.UI.Commons.Client.Commands;

public class EditCreditClaimRequestCommand : IRequest<DataCommandClientResponse<ApiResponseDto>>
{
    public required CreditClaim CreditClaim { get; set; }
    /// <summary>
    /// Defaults to false, so Edit receives true only when a caller sets this property explicitly.
    /// </summary>
    public bool SendEmail { get; set; } = false;
}

public class EditCreditClaimRequestCommandHandler : IRequestHandler<EditCreditClaimRequestCommand, DataCommandClientResponse<ApiResponseDto>>
{
    private readonly CreditClaimClientApiService creditClaimClientApiService;

    public EditCreditClaimRequestCommandHandler(CreditClaimClientApiService creditClaimClientApiService)
    {
        this.creditClaimClientApiService = creditClaimClientApiService;
    }

    public async Task<DataCommandClientResponse<ApiResponseDto>> Handle(EditCreditClaimRequestCommand req, CancellationToken cancellationToken)
    {
        var apiResponseDto = await creditClaimClientApiService.Edit(req.CreditClaim, req.SendEmail);

        // A null reply from Edit maps to the same "Fail" error code used by the other handlers.
        if (apiResponseDto is null)
        {
            return new DataCommandClientResponse<ApiResponseDto>() {
                Data = new ApiResponseDto() { ErrorCode = "Fail" }
            };
        }

        return new DataCommandClientResponse<ApiResponseDto>() { Data = apiResponseDto };
    }
}

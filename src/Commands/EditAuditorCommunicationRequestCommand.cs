/*
 * Saves changes to an existing auditor communication through a MediatR request and its handler.
 * The handler passes the Communication to CreditClaimClientApiService.EditCommunication and wraps
 * the reply in a DataCommandClientResponse. A null reply becomes an ApiResponseDto with ErrorCode
 * "Fail", so Data is non-null on both return paths.
 */
using Zaldetor.Model.CreditClaims.Communication;
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands;

public class EditAuditorCommunicationRequestCommand : IRequest<DataCommandClientResponse<ApiResponseDto>>
{
    public required AuditorCommunication Communication { get; set; }
}

public class EditAuditorCommunicationRequestCommandHandler : IRequestHandler<EditAuditorCommunicationRequestCommand, DataCommandClientResponse<ApiResponseDto>>
{
    private readonly CreditClaimClientApiService creditClaimClientApiService;

    public EditAuditorCommunicationRequestCommandHandler(CreditClaimClientApiService creditClaimClientApiService)
    {
        this.creditClaimClientApiService = creditClaimClientApiService;
    }

    public async Task<DataCommandClientResponse<ApiResponseDto>> Handle(EditAuditorCommunicationRequestCommand req, CancellationToken cancellationToken)
    {
        var apiResponseDto = await creditClaimClientApiService.EditCommunication(req.Communication);

        // The failure DTO lets callers test ErrorCode in the same way for a null reply as for a
        // real one.
        if (apiResponseDto is null) {
            return new DataCommandClientResponse<ApiResponseDto>() {
                Data = new ApiResponseDto() { ErrorCode = "Fail" }
            };
        }

        return new DataCommandClientResponse<ApiResponseDto>() { Data = apiResponseDto };
    }
}

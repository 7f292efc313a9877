/*
 * Creates a new auditor communication through a MediatR request and its handler. The handler
 * passes the request's Communication to CreditClaimClientApiService.CreateCommunication and wraps
 * the reply in a DataCommandClientResponse. A null reply becomes an ApiResponseDto with ErrorCode
 * "Fail", so Data is set on both return paths.
 */
using Zaldetor.Model.CreditClaims.Communication;
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands;

public class CreateAuditorCommunicationRequestCommnad : IRequest<DataCommandClientResponse<ApiResponseDto>>
{
    public required AuditorCommunication Communication { get; set; }
}

public class CreateAuditorCommunicationRequestCommnadHandler : IRequestHandler<CreateAuditorCommunicationRequestCommnad, DataCommandClientResponse<ApiResponseDto>>
{
    private readonly CreditClaimClientApiService creditClaimClientApiService;

    public CreateAuditorCommunicationRequestCommnadHandler(CreditClaimClientApiService creditClaimClientApiService)
    {
        this.creditClaimClientApiService = creditClaimClientApiService;
    }

    public async Task<DataCommandClientResponse<ApiResponseDto>> Handle(CreateAuditorCommunicationRequestCommnad req, CancellationToken cancellationToken)
    {
        var apiResponseDto = await creditClaimClientApiService.CreateCommunication(req.Communication);

        // A null reply is turned into a failure DTO so callers can read ErrorCode without first
        // checking Data for null.
        if (apiResponseDto is null)
        {
            return new DataCommandClientResponse<ApiResponseDto>() {
                Data = new ApiResponseDto() { ErrorCode = "Fail" }
            };
        }

        return new DataCommandClientResponse<ApiResponseDto>() { Data = apiResponseDto };
    }
}

/*
 * Deletes a communication through a MediatR request and its handler. The handler hands Id and
 * ClaimId to CreditClaimClientApiService.DeleteCommunication and wraps the reply in a
 * DataCommandClientResponse. A null reply is replaced with an ApiResponseDto whose ErrorCode is
 * "Fail".
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands;

public class DeleteCommunicationRequestCommand : IRequest<DataCommandClientResponse<ApiResponseDto>>
{
    /// <summary>
    /// Both values must be set by the object initializer. They are passed to DeleteCommunication in
    /// the order Id, then ClaimId.
    /// </summary>
    public required string Id { get; set; }
    public required string ClaimId { get; set; }
}

public class DeleteCommunicationRequestCommandHandler : IRequestHandler<DeleteCommunicationRequestCommand, DataCommandClientResponse<ApiResponseDto>>
{
    private readonly CreditClaimClientApiService creditClaimClientApiService;

    public DeleteCommunicationRequestCommandHandler(CreditClaimClientApiService creditClaimClientApiService)
    {
        this.creditClaimClientApiService = creditClaimClientApiService;
    }

    public async Task<DataCommandClientResponse<ApiResponseDto>> Handle(DeleteCommunicationRequestCommand req, CancellationToken cancellationToken)
    {
        var apiResponseDto = await creditClaimClientApiService.DeleteCommunication(req.Id, req.ClaimId);

        // Callers get a failure DTO rather than a null Data when the service returns nothing.
        if (apiResponseDto is null) {
            return new DataCommandClientResponse<ApiResponseDto>() {
                Data = new ApiResponseDto() { ErrorCode = "Fail" }
            };
        }

        return new DataCommandClientResponse<ApiResponseDto>() { Data = apiResponseDto };
    }
}

/*
 * Deletes a cart entry through the cart API service and always returns a response with non-null
 * Data. An empty Id ends the request before any call is made. A null reply from the service gives
 * the same "Fail" result, and any other reply is passed through unchanged.
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;
using Microsoft.AspNetCore.Components.Forms;

namespace Zaldetor.Web.UI.Commons.Client.Commands;

public class DeleteBuyerCartRequestCommandHandler : IRequestHandler<DeleteBuyerCartRequestCommand, DataCommandClientResponse<ApiResponseDto>>
{
    private readonly BuyerCartClientApiService buyerCartClientApiService;

    public DeleteBuyerCartRequestCommandHandler(BuyerCartClientApiService buyerCartClientApiService)
    {
        this.buyerCartClientApiService = buyerCartClientApiService;
    }

    public async Task<DataCommandClientResponse<ApiResponseDto>> Handle(DeleteBuyerCartRequestCommand req, CancellationToken cancellationToken)
    {
        // A null or empty Id is rejected locally, so DeleteAsync is never called with it; BuyerId
        // is not checked.
        if (string.IsNullOrEmpty(req.Id))
        {
            return new DataCommandClientResponse<ApiResponseDto>() { Data = new ApiResponseDto() { ErrorCode = "Fail" } };
        }

        var response = await buyerCartClientApiService.DeleteAsync(req.Id, req.BuyerId);

        if (response == null)
        {
            return new DataCommandClientResponse<ApiResponseDto>() { Data = new ApiResponseDto() { ErrorCode = "Fail" } };
        }

        return new DataCommandClientResponse<ApiResponseDto>() { Data = response };
    }
}

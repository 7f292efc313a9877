/*
 * Updates a buyer order by passing the request's BuyerOrder and HostUrl to the cart API service's
 * UpdateBuyerOrderAsync and wrapping the reply in a DataCommandClientResponse. A null reply is
 * replaced by an ApiResponseDto whose ErrorCode is "Fail", so Data is never null. A non-null
 * reply, whatever it reports, is returned unchanged.
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;
using Microsoft.AspNetCore.Components.Forms;

namespace Zaldetor.Web.UI.Commons.Client.Commands;

public class UpdateOrderRequestCommandHandler : IRequestHandler<UpdateOrderRequestCommand, DataCommandClientResponse<ApiResponseDto>>
{
    private readonly BuyerCartClientApiService buyerCartClientApiService;

    public UpdateOrderRequestCommandHandler(BuyerCartClientApiService buyerCartClientApiService)
    {
        this.buyerCartClientApiService = buyerCartClientApiService;
    }

    public async Task<DataCommandClientResponse<ApiResponseDto>> Handle(UpdateOrderRequestCommand req, CancellationToken cancellationToken)
    {
        var response = await buyerCartClientApiService.UpdateBuyerOrderAsync(req.BuyerOrder, req.HostUrl);

        if (response == null)
        {
            return new DataCommandClientResponse<ApiResponseDto>() { Data = new ApiResponseDto() { ErrorCode = "Fail" } };
        }

        return new DataCommandClientResponse<ApiResponseDto>() { Data = response };
    }
}

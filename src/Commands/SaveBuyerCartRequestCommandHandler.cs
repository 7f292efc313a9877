/*
 * Saves a buyer cart by handing the request's BuyerCart to the cart API service's SaveAsync and
 * wrapping the BuyerCartApiResponseDto that comes back. If the service returns null, a new
 * BuyerCartApiResponseDto with ErrorCode "Fail" is returned instead, so Data is always set. A
 * non-null reply is returned exactly as received, without checking whether it reports success.
 */
using Zaldetor.Model.BuyerCarts;
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;
using Microsoft.AspNetCore.Components.Forms;

namespace Zaldetor.Web.UI.Commons.Client.Commands;

public class SaveBuyerCartRequestCommandHandler : IRequestHandler<SaveBuyerCartRequestCommand, DataCommandClientResponse<BuyerCartApiResponseDto>>
{
    private readonly BuyerCartClientApiService buyerCartClientApiService;

    public SaveBuyerCartRequestCommandHandler(BuyerCartClientApiService buyerCartClientApiService)
    {
        this.buyerCartClientApiService = buyerCartClientApiService;
    }

    public async Task<DataCommandClientResponse<BuyerCartApiResponseDto>> Handle(SaveBuyerCartRequestCommand req, CancellationToken cancellationToken)
    {
        var response = await buyerCartClientApiService.SaveAsync(req.BuyerCart);

        if (response == null)
        {
            return new DataCommandClientResponse<BuyerCartApiResponseDto>() { Data = new BuyerCartApiResponseDto() { ErrorCode = "Fail" } };
        }

        return new DataCommandClientResponse<BuyerCartApiResponseDto>() { Data = response };
    }
}

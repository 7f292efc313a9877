/*
 * Fetches one buyer's orders by passing BuyerId to the cart API service's GetBuyerOrdersAsync and
 * wrapping what comes back. When the service returns null, a BuyerOrdersApiResponseDto with
 * ErrorCode "Fail" is returned instead, so callers can always read Data. A non-null reply is
 * returned as received, without checking whether it reports success.
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;
using Microsoft.AspNetCore.Components.Forms;

namespace Zaldetor.Web.UI.Commons.Client.Commands;

public class GetBuyerOrdersRequestCommandHandler : IRequestHandler<GetBuyerOrdersRequestCommand, DataCommandClientResponse<BuyerOrdersApiResponseDto>>
{
    private readonly BuyerCartClientApiService buyerCartClientApiService;

    public GetBuyerOrdersRequestCommandHandler(BuyerCartClientApiService buyerCartClientApiService)
    {
        this.buyerCartClientApiService = buyerCartClientApiService;
    }

    public async Task<DataCommandClientResponse<BuyerOrdersApiResponseDto>> Handle(GetBuyerOrdersRequestCommand req, CancellationToken cancellationToken)
    {
        var response = await buyerCartClientApiService.GetBuyerOrdersAsync(req.BuyerId);

        if (response == null)
        {
            return new DataCommandClientResponse<BuyerOrdersApiResponseDto>() { Data = new BuyerOrdersApiResponseDto() { ErrorCode = "Fail" } };
        }

        return new DataCommandClientResponse<BuyerOrdersApiResponseDto>() { Data = response };
    }
}

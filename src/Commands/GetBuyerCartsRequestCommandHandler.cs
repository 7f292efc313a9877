/*
 * Fetches every cart of one buyer by passing BuyerId to the cart API service's
 * GetCartsByBuyerAsync and wrapping the reply. A null reply is replaced by a
 * BuyerCartsApiResponseDto with ErrorCode "Fail", so callers can read Data without a null check. A
 * non-null reply is returned exactly as received, whether or not it reports success.
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands;

public class GetBuyerCartsRequestCommandHandler : IRequestHandler<GetBuyerCartsRequestCommand, DataCommandClientResponse<BuyerCartsApiResponseDto>>
{
    private readonly BuyerCartClientApiService buyerCartClientApiService;

    public GetBuyerCartsRequestCommandHandler(BuyerCartClientApiService buyerCartClientApiService)
    {
        this.buyerCartClientApiService = buyerCartClientApiService;
    }

    public async Task<DataCommandClientResponse<BuyerCartsApiResponseDto>> Handle(GetBuyerCartsRequestCommand req, CancellationToken cancellationToken)
    {
        var response = await buyerCartClientApiService.GetCartsByBuyerAsync(req.BuyerId);

        if (response == null)
        {
            return new DataCommandClientResponse<BuyerCartsApiResponseDto>() { Data = new BuyerCartsApiResponseDto() { ErrorCode = "Fail" } };
        }

        return new DataCommandClientResponse<BuyerCartsApiResponseDto>() { Data = response };
    }
}

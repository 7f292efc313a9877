/*
 * Looks up a single buyer cart by passing ProjectPeriodId, PartId and TokenType, in that order, to
 * the cart API service's GetAsync. A null reply becomes a BuyerCartApiResponseDto with ErrorCode
 * "Fail", so the caller always receives Data. Any non-null reply is passed back unchanged, without
 * checking whether it reports success.
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;
using Microsoft.AspNetCore.Components.Forms;

namespace Zaldetor.Web.UI.Commons.Client.Commands;

public class GetBuyerCartRequestCommandHandler : IRequestHandler<GetBuyerCartRequestCommand, DataCommandClientResponse<BuyerCartApiResponseDto>>
{
    private readonly BuyerCartClientApiService buyerCartClientApiService;

    public GetBuyerCartRequestCommandHandler(BuyerCartClientApiService buyerCartClientApiService)
    {
        this.buyerCartClientApiService = buyerCartClientApiService;
    }

    public async Task<DataCommandClientResponse<BuyerCartApiResponseDto>> Handle(GetBuyerCartRequestCommand req, CancellationToken cancellationToken)
    {
        var response = await buyerCartClientApiService.GetAsync(req.ProjectPeriodId, req.PartId, req.TokenType);

        if (response == null)
        {
            return new DataCommandClientResponse<BuyerCartApiResponseDto>() { Data = new BuyerCartApiResponseDto() { ErrorCode = "Fail" } };
        }

        return new DataCommandClientResponse<BuyerCartApiResponseDto>() { Data = response };
    }
}

/*
 * Mediator request to save the given BuyerCart; the handler returns the API's cart response.
 */
using Zaldetor.Model.BuyerCarts;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands;

public class SaveBuyerCartRequestCommand : IRequest<DataCommandClientResponse<BuyerCartApiResponseDto>>
{
    public required BuyerCart BuyerCart { get; set; }
}

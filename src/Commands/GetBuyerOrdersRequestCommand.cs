/*
 * Mediator request for the orders of the buyer identified by BuyerId.
 */
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands;

public class GetBuyerOrdersRequestCommand : IRequest<DataCommandClientResponse<BuyerOrdersApiResponseDto>>
{
    public required string BuyerId { get; set; }
}

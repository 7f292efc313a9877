/*
 * Mediator request to update a buyer order; HostUrl is sent to the API together with the order.
 */
using Zaldetor.Model.BuyerOrders;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands;

public class UpdateOrderRequestCommand : IRequest<DataCommandClientResponse<ApiResponseDto>>
{
    public required BuyerOrder BuyerOrder { get; set; }
    public required string HostUrl { get; set; }
}

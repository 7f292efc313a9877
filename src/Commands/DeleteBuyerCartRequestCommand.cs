/*
 * Mediator request to delete one cart entry, identified by Id, that belongs to the buyer in
 * BuyerId.
 */
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands;

public class DeleteBuyerCartRequestCommand : IRequest<DataCommandClientResponse<ApiResponseDto>>
{
    public required string Id { get; set; }
    public required string BuyerId { get; set; }
}

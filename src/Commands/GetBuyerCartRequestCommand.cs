/*
 * Mediator request for one buyer cart, selected by project period, part and token type.
 */
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands;

public class GetBuyerCartRequestCommand : IRequest<DataCommandClientResponse<BuyerCartApiResponseDto>>
{
    /// <summary>
    /// Default used when the caller leaves TokenType unset.
    /// </summary>
    public string TokenType { get; set; } = "FCRU";
    public required string ProjectPeriodId { get; set; }
    public required string PartId { get; set; }
}

/*
 * Wraps one BuyerCart alongside the inherited ErrorCode and Message.
 */
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Model.BuyerCarts;

namespace Zaldetor.Web.UI.Shared.Responses;

public class BuyerCartApiResponseDto : ApiResponseDto
{
    public BuyerCart BuyerCart { get; set; }
}

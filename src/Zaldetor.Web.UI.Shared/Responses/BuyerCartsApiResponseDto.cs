/*
 * Carries a BuyerCart list, null until assigned, with the inherited error fields.
 */
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Model.BuyerCarts;

namespace Zaldetor.Web.UI.Shared.Responses;

public class BuyerCartsApiResponseDto : ApiResponseDto
{
    public List<BuyerCart> BuyerCarts { get; set; }
}

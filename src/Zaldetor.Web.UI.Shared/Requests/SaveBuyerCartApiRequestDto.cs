/*
 * Wraps a single BuyerCart, which is null until assigned.
 */
using Zaldetor.Model.BuyerCarts;

namespace Zaldetor.Web.UI.Shared.Requests;

public class SaveBuyerCartApiRequestDto
{
    public BuyerCart BuyerCart { get; set; }
}

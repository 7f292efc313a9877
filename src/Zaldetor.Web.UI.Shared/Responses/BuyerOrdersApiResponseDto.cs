/*
 * Carries a BuyerOrder list, null until assigned, with the inherited error fields.
 */
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Model.BuyerOrders;

namespace Zaldetor.Web.UI.Shared.Responses;

public class BuyerOrdersApiResponseDto : ApiResponseDto
{
    public List<BuyerOrder> BuyerOrders { get; set; }
}

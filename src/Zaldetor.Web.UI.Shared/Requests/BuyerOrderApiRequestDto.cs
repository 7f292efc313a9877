/*
 * Carries a buyer order together with a host URL.
 */
using Zaldetor.Model.BuyerOrders;

namespace Zaldetor.Web.UI.Shared.Requests;

public class BuyerOrderApiRequestDto
{
    public BuyerOrder BuyerOrder { get; set; }
    public string HostUrl { get; set; }
}

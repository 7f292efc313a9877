/*
 * Wraps one Buyer under the lower-case property name buyer.
 */
using Zaldetor.Model.Users;

namespace Zaldetor.Web.UI.Shared.Requests.SmartContract;

public class CreateBuyerHolderAddressApiRequestDto
{
    public Buyer buyer { get; set; }
}

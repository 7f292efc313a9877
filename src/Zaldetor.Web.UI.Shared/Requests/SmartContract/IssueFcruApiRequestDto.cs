/*
 * Wraps one CreditClaim, named by its full namespace.
 */
using Zaldetor.Model.CreditClaims;

namespace Zaldetor.Web.UI.Shared.Requests.SmartContract;

public class IssueFcruApiRequestDto
{
    public Zaldetor.Model.CreditClaims.CreditClaim CreditClaim { get; set; }
}

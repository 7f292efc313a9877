/*
 * A credit claim to save, with a flag for sending email.
 */
using Zaldetor.Model.CreditClaims;

namespace Zaldetor.Web.UI.Shared.Requests;

public class EditCreditClaimApiRequestDto
{
    /// <summary>
    /// Fully qualified because inside this namespace the bare name CreditClaim would resolve to the
    /// Requests.CreditClaim namespace.
    /// </summary>
    public Zaldetor.Model.CreditClaims.CreditClaim CreditClaim { get; set; }
    public bool SendEmail { get; set; }
}

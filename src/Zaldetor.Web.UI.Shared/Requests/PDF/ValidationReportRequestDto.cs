/*
 * Pairs one CreditClaim, named by its full namespace, with a host URL and an IsEnable flag.
 */
using Zaldetor.Model.CreditClaims;

namespace Zaldetor.Web.UI.Shared.Requests.PDF;

public class ValidationReportRequestDto
{
    public Zaldetor.Model.CreditClaims.CreditClaim CreditClaim { get; set; }
    public string HostUrl { get; set; }
    public bool IsEnable { get; set; }
}

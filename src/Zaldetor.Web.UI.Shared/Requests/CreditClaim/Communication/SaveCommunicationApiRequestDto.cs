/*
 * An auditor communication to save, with an IsAuditor flag.
 */
using Zaldetor.Model.CreditClaims.Communication;

namespace Zaldetor.Web.UI.Shared.Requests.CreditClaim.Communication;

public class SaveCommunicationApiRequestDto
{
    public AuditorCommunication Communication { get; set; }
    public bool IsAuditor { get; set; }
}

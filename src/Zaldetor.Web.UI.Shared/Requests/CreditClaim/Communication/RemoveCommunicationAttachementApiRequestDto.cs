/*
 * Names an attachment by ID, claim ID and path, with an IsAuditor flag.
 */
namespace Zaldetor.Web.UI.Shared.Requests.CreditClaim.Communication;

public class RemoveCommunicationAttachementApiRequestDto
{
    public string Id { get; set; }
    public string ClaimId { get; set; }
    public string Path { get; set; }
    public bool IsAuditor { get; set; }
}

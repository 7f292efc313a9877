/*
 * Locates one message by its claim, communication and message IDs.
 */
namespace Zaldetor.Web.UI.Shared.Requests.CreditClaim.Communication;

public class GetCommunicationApiRequestDto
{
    public string ClaimId { get; set; }
    public string CommunicationId { get; set; }
    public string MessageId { get; set; }
}

/*
 * Paged communications for one claim, with a draft flag.
 */
namespace Zaldetor.Web.UI.Shared.Requests.CreditClaim.Communication;

public class CommunicationsPaginateApiRequestDto
{
    public string ClaimId { get; set; }
    public bool IsDraft { get; set; }
    public int Page { get; set; }
    public int PageSize { get; set; }
}

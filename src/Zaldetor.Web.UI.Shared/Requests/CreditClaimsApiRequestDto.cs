/*
 * Paged credit claims for one user, filtered by a country list and search text.
 */
namespace Zaldetor.Web.UI.Shared.Requests;

public class CreditClaimsApiRequestDto
{
    public string UserId { get; set; }
    public List<string> Countries { get; set; }
    public string SearchText { get; set; }
    public int Page { get; set; }
    public int PageSize { get; set; }
}

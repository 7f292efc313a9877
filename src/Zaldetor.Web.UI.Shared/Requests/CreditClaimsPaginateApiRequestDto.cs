/*
 * Paged credit claims filtered by type, a country list and search text.
 */
namespace Zaldetor.Web.UI.Shared.Requests;

public class CreditClaimsPaginateApiRequestDto
{
    public string Type { get; set; }
    public List<string> Countries { get; set; }
    public string SearchText { get; set; }
    public int Page { get; set; }
    public int PageSize { get; set; }
}

/*
 * Paging input: a country, a page number, a page size and free search text.
 */
namespace Zaldetor.Web.UI.Shared.Requests;

public class PIAFsSeparatedApiRequestDto
{
    public string Country { get; set; }
    public int Page { get; set; }
    public int PageSize { get; set; }
    public string SearchText { get; set; }
}

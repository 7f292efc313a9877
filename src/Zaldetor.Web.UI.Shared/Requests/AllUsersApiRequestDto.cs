/*
 * Paged user query by role, search text and country, with a nullable active flag.
 */
namespace Zaldetor.Web.UI.Shared.Requests;

public class AllUsersApiRequestDto
{
    public string Role { get; set; }
    public int Page { get; set; }
    public int PageSize { get; set; }
    public string SearchText { get; set; }
    public string Country { get; set; }
    public bool? IsActive { get; set; }
}

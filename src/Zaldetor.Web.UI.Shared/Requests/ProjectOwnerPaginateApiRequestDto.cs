/*
 * Paging input for one user: UserId, page number and page size.
 */
namespace Zaldetor.Web.UI.Shared.Requests;

public class ProjectOwnerPaginateApiRequestDto
{
    public string UserId { get; set; }
    public int Page { get; set; }
    public int PageSize { get; set; }
}

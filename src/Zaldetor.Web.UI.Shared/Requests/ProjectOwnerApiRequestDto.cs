/*
 * Filters by ProjectOwnerId, status and SearhText, with a page number and a page size.
 */
namespace Zaldetor.Web.UI.Shared.Requests;

public class ProjectOwnerApiRequestDto
{
    public string ProjectOwnerId { get; set; }
    public string Status { get; set; }
    public string SearhText { get; set; }
    public int Page { get; set; }
    public int PageSize { get; set; }
}

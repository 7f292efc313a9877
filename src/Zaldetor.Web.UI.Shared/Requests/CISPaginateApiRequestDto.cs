/*
 * Page number and page size for entries under one Pdrp ID.
 */
namespace Zaldetor.Web.UI.Shared.Requests;

public class CISPaginateApiRequestDto
{
    public string PdrpId { get; set; }
    public int Page { get; set; }
    public int PageSize { get; set; }
}

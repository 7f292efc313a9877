/*
 * Multi-value filters (countries, statuses, period statuses, SDGs) plus search text and paging;
 * each list is null until assigned.
 */
namespace Zaldetor.Web.UI.Shared.Requests;

public class ProjectperiodsApiRequestDto
{
    public List<string> Countries { get; set; }
    public List<string> Statuses { get; set; }
    public List<string> PeriodStatuses { get; set; }
    public List<string> SDGs { get; set; }
    public string SearchText { get; set; }
    public int Page { get; set; }
    public int PageSize { get; set; }
}

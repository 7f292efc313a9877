/*
 * Selects by ProjectId, ProjectPeriodId and PDRPId together, all plain strings.
 */
namespace Zaldetor.Web.UI.Shared.Requests;

public class PdrpForProjectPeriodApiRequestDto
{
    public string ProjectId { get; set; }
    public string ProjectPeriodId { get; set; }
    public string PDRPId { get; set; }
}

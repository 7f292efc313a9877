/*
 * Plan request: Id, ProjectPeriodId, a host URL, and the flags IsDraft, SaveFileToPdrp and
 * IsEnable.
 */
namespace Zaldetor.Web.UI.Shared.Requests;

public class PdrpPlanApiRequestDto
{
    public string Id { get; set; }
    public string ProjectPeriodId { get; set; }
    public bool IsDraft { get; set; }
    public bool SaveFileToPdrp { get; set; }
    public string HostUrl { get; set; }
    public bool IsEnable { get; set; }
}

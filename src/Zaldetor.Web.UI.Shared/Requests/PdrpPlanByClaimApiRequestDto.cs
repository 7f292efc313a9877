/*
 * Like PdrpPlanApiRequestDto but without SaveFileToPdrp: Id, ProjectPeriodId, IsDraft, HostUrl and
 * IsEnable.
 */
namespace Zaldetor.Web.UI.Shared.Requests;

public class PdrpPlanByClaimApiRequestDto
{
    public string Id { get; set; }
    public string ProjectPeriodId { get; set; }
    public bool IsDraft { get; set; }
    public string HostUrl { get; set; }
    public bool IsEnable { get; set; }
}

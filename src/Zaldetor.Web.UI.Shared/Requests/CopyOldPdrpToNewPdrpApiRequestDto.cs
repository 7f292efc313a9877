/*
 * Names the project and the period, plus the old and new Pdrp IDs, for a copy.
 */
namespace Zaldetor.Web.UI.Shared.Requests;

public class CopyOldPdrpToNewPdrpApiRequestDto
{
    public string ProjectId { get; set; }
    public string ProjectPeriodId { get; set; }
    public string NewPdrpId { get; set; }
    public string OldPdrpId { get; set; }
}

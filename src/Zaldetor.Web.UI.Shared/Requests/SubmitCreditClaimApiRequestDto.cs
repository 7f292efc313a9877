/*
 * Holds a ProjectPeriodId string and a SendEmail flag, nothing more.
 */
namespace Zaldetor.Web.UI.Shared.Requests;

public class SubmitCreditClaimApiRequestDto
{
    public string ProjectPeriodId { get; set; }
    public bool SendEmail { get; set; }
}

/*
 * Carries only a host URL and an IsEnable flag.
 */
namespace Zaldetor.Web.UI.Shared.Requests.PDF;

public class IndependentReviewRequestDto
{
    public string HostUrl { get; set; }
    public bool IsEnable { get; set; }
}

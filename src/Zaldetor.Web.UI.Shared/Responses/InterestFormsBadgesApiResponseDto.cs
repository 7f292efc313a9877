/*
 * Holds two integer counts, for buyer and project interest applications, both zero by default.
 */
using Zaldetor.Web.UI.Shared.Responses.Base;

namespace Zaldetor.Web.UI.Shared.Responses;

public class InterestFormsBadgesApiResponseDto : ApiResponseDto
{
    public int BuyerInterestApplications { get; set; }
    public int ProjectInterestApplications { get; set; }
}

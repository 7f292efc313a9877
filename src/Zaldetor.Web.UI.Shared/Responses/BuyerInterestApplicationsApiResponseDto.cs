/*
 * Holds a BuyerInterestApplication list and a separate TotalCount that nothing here ties to the
 * list's length.
 */
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Model.Applications.Interest;

namespace Zaldetor.Web.UI.Shared.Responses;

public class BuyerInterestApplicationsApiResponseDto : ApiResponseDto
{
    public List<BuyerInterestApplication> BuyerInterestApplications { get; set; }
    public int TotalCount { get; set; }
}

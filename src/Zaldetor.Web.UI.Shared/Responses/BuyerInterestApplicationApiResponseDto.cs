/*
 * Wraps one BuyerInterestApplication; IsSuccess comes from the inherited ErrorCode being null or
 * empty.
 */
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Model.Applications.Interest;

namespace Zaldetor.Web.UI.Shared.Responses;

public class BuyerInterestApplicationApiResponseDto : ApiResponseDto
{
    public BuyerInterestApplication BuyerInterestApplication { get; set; }
}

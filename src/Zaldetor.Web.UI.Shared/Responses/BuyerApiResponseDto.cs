/*
 * Wraps one Buyer alongside the inherited ErrorCode and Message fields.
 */
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Model.Users;

namespace Zaldetor.Web.UI.Shared.Responses;

public class BuyerApiResponseDto : ApiResponseDto
{
    public Buyer Buyer { get; set; }
}

/*
 * Wraps one CreditClaim alongside the inherited ErrorCode and Message.
 */
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Model.CreditClaims;

namespace Zaldetor.Web.UI.Shared.Responses;

public class CreditClaimApiResponseDto : ApiResponseDto
{
    public CreditClaim CreditClaim { get; set; }
}

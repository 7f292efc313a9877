/*
 * Same shape as CreditClaimPaginateApiResponseDto: a CreditClaim list starting empty, and a
 * TotalCount.
 */
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Model.CreditClaims;

namespace Zaldetor.Web.UI.Shared.Responses;

public class CreditClaimsApiResponseDto : ApiResponseDto
{
    public List<CreditClaim> CreditClaims { get; set; } = new();
    public int TotalCount { get; set; }
}

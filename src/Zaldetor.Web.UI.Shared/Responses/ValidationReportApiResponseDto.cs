/*
 * Extends FileApiResponseDto, so file bytes, name and content type travel with one CreditClaim.
 */
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Model.CreditClaims;

namespace Zaldetor.Web.UI.Shared.Responses;

public class ValidationReportApiResponseDto : FileApiResponseDto
{
    public CreditClaim CreditClaim { get; set; }
}

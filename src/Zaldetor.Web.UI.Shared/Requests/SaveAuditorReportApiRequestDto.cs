/*
 * Holds a CreditClaim, two FileStreamDto files for validation and review, and a SendEmail flag;
 * the objects start null.
 */
using Zaldetor.Model.CreditClaims;
using Zaldetor.Web.UI.Shared.Model;

namespace Zaldetor.Web.UI.Shared.Requests;

public class SaveAuditorReportApiRequestDto
{
    public Zaldetor.Model.CreditClaims.CreditClaim CreditClaim { get; set; }
    public FileStreamDto ValidationFile { get; set; }
    public FileStreamDto ReviewFile { get; set; }
    public bool SendEmail { get; set; }
}

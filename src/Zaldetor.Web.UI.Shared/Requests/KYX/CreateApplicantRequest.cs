/*
 * Applicant contact details and names with a buyer interest ID. The properties are lower camel
 * case.
 */
namespace Zaldetor.Web.UI.Shared.Requests.KYX;

public class CreateApplicantRequest
{
    public string email { get; set; }
    public string phone { get; set; }
    public string nameFirst { get; set; }
    public string nameLast { get; set; }
    public string buyerInterestId { get; set; }
}

/*
 * Company name, email, registration number and country, with a flow name and a buyer interest ID.
 */
namespace Zaldetor.Web.UI.Shared.Requests.KYX;

public class CreateEntityRequest
{
    public string CompanyName { get; set; }
    public string Email { get; set; }
    public string RegistrationNumber { get; set; }
    public string Country { get; set; }
    public string FlowName { get; set; }
    public string BuyerInterestId { get; set; }
}

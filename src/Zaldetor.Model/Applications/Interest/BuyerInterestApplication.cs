/*
 * A buyer's interest application: company and contact details, an Address, and a Status string
 * with no values fixed in this type.
 */
using Zaldetor.Model.Misc;

namespace Zaldetor.Model.Applications.Interest;

public class BuyerInterestApplication
{
    public string Id { get; set; }
    public string CompanyName { get; set; }
    public string CompanyRegistration { get; set; }
    public string ContactFirstName { get; set; }
    public string ContactLastName { get; set; }
    public string ContactEmail { get; set; }
    public string ContactPhone { get; set; }
    public Address Address { get; set; }
    public string Status { get; set; }
}

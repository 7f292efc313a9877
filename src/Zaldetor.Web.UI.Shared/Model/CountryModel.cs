/*
 * A country name, its dialling code with a plus sign, its region code and a flag path.
 */
namespace Zaldetor.Web.UI.Shared.Model;

public class CountryModel
{
    public string Country { get; set; }
    public string PhoneCode { get; set; }
    public string Code { get; set; }
    public string FlagPath { get; set; }
}

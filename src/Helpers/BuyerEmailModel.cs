/*
 * Holds a buyer's organisation address and contact details as plain string properties;
 * EditBuyerEmail reads each one and HTML-encodes it into the update message.
 */
namespace Zaldetor.Web.UI.Commons.Client.Helpers
{
    public class BuyerEmailModel
    {
        //Organization details
        public string CompanyName { get; set; }
        public string Line1 { get; set; }
        public string Line2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Country { get; set; }

        public string ContactName { get; set; }
        public string ContactEmail { get; set; }
        public string ContactPhone { get; set; }
    }
}

/*
 * Invoice request with the invoice ID, buyer ID, a host URL and an enable flag.
 */
namespace Zaldetor.Web.UI.Shared.Requests;

public class BuyerInvoiceApiRequestDto
{
    public string Id { get; set; }
    public string BuyerId { get; set; }
    public string HostUrl { get; set; }
    public bool IsEnable { get; set; }
}

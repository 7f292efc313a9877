/*
 * A buyer interest application sent with two in-memory files, a certified file and an
 * authorization document, plus a host URL.
 */
using Zaldetor.Model.Applications.Interest;
using Zaldetor.Web.UI.Shared.Model;

namespace Zaldetor.Web.UI.Shared.Requests;

public class CreateBuyerApplicationApiRequestDto
{
    public BuyerInterestApplication BuyerInterestApplication { get; set; }
    public FileStreamDto FileCertifiedDto { get; set; }
    public FileStreamDto AuthorizationDocumentDto { get; set; }
    public string HostUrl { get; set; }
}

/*
 * Project and period IDs together with a Pin ID and a Pdrp ID.
 */
namespace Zaldetor.Web.UI.Shared.Requests;

public class CopyPinPdrpApiRequestDto
{
    public string ProjectId { get; set; }
    public string ProjectPeriodId { get; set; }
    public string PinId { get; set; }
    public string PdrpId { get; set; }
}

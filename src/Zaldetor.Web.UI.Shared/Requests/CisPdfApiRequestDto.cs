/*
 * PDF request inputs: project, period and Pdrp IDs, a product name, a nullable quantity, a crop
 * flag, a host URL and an enable flag.
 */
namespace Zaldetor.Web.UI.Shared.Requests;

public class CisPdfApiRequestDto
{
    public string ProjectId { get; set; }
    public string ProjectPeriodId { get; set; }
    public string PdrpId { get; set; }
    public string ProductName { get; set; }
    public double? ProductQuantity { get; set; }
    public bool IsCrop { get; set; }
    public string HostUrl { get; set; }
    public bool IsEnable { get; set; }
}

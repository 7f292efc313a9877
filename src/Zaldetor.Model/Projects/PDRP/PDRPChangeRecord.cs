/*
 * Groups changed properties under a PdrpId.
 */
namespace Zaldetor.Model.Projects.PDRP;

public class PDRPChangeRecord
{
    public string Id { get; set; }
    public string PdrpId { get; set; }
    public List<PDRPChangedProperty> ChangedProperties { get; set; } = new();
}

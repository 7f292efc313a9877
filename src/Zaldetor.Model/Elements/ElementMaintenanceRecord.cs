/*
 * A maintenance note linked through ParentId, with a description and a long CreatedAt stamp.
 */
namespace Zaldetor.Model.Elements;

public class ElementMaintenanceRecord
{
    public string Id { get; set; }
    public string ParentId { get; set; }
    public string Description { get; set; }
    public long CreatedAt { get; set; }
}

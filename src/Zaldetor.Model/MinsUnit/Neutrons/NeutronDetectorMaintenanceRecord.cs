/*
 * A neutron detector maintenance note linked through ParentId, with CreatedAt, RecordedOn and a
 * report plus its document.
 */
namespace Zaldetor.Model.MinsUnit.Neutrons;

public class NeutronDetectorMaintenanceRecord
{
    public string Id { get; set; }
    public string ParentId { get; set; }
    public string Description { get; set; }
    public long CreatedAt { get; set; }
    public long RecordedOn { get; set; }
    public string Report { get; set; }
    public string ReportDocument { get; set; }
}

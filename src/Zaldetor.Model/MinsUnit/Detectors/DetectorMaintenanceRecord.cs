/*
 * A detector maintenance note that stores DetectorId besides ParentId, and keeps a RecordedOn
 * stamp apart from CreatedAt, plus a report and report document.
 */
namespace Zaldetor.Model.MinsUnit.Detectors;

public class DetectorMaintenanceRecord
{
    public string Id { get; set; }
    public string ParentId { get; set; }
    public string Description { get; set; }
    public long CreatedAt { get; set; }
    public long RecordedOn { get; set; }
    public string Report { get; set; }
    public string ReportDocument { get; set; }
    public string DetectorId { get; set; }
}

namespace Zaldetor.Model.Measurements;

public class Measurement
{
    public string Id { get; set; }
    public string PartitionId { get; set; }
    public string ProjectId { get; set; }
    public string Status { get; set; }
    public Zone Zone { get; set; }
    public List<MeasurementResult> Results { get; set; } = new();
}

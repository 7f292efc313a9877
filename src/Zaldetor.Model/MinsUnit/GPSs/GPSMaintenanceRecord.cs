namespace Zaldetor.Model.MinsUnit.GPSs;

public class GPSMaintenanceRecord
{
    public string Id { get; set; }
    public string ParentId { get; set; }
    public string Description { get; set; }
    public long CreatedAt { get; set; }
}

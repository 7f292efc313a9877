namespace Zaldetor.Model.CFT.Dairys;

public class DairyGhg
{
    public string Id { get; set; }
    public string Status { get; set; }
    public DairyData DairyData { get; set; } = new();
    public DairyResult DairyResult { get; set; }
}

namespace Zaldetor.Model.CFT.Rices;

public class RiceGhg
{
    public string Id { get; set; }
    public string Status { get; set; }
    public RiceData RiceData { get; set; } = new();
    public RiceResult RiceResult { get; set; }
}

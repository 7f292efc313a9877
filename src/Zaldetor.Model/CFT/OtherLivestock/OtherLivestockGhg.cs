namespace Zaldetor.Model.CFT.OtherLivestock;

public class OtherLivestockGhg
{
    public string Id { get; set; }
    public string Status { get; set; }
    public OtherLivestockData OtherLivestockData { get; set; } = new();
    public OtherLivestockResult OtherLivestockResult { get; set; }
}

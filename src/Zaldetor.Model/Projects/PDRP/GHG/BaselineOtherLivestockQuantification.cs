using Zaldetor.Model.CFT.OtherLivestock;

namespace Zaldetor.Model.Projects.PDRP.GHG;

public class BaselineOtherLivestockQuantification
{
    public bool UseAverage { get; set; }
    public List<OtherLivestockGhg> AverageGhg { get; set; } = new();
    public List<OtherLivestockGhg> Year1 { get; set; } = new();
    public List<OtherLivestockGhg> Year2 { get; set; } = new();
    public List<OtherLivestockGhg> Year3 { get; set; } = new();
}

using Zaldetor.Model.CFT.OtherLivestock;

namespace Zaldetor.Model.Projects.PDRP.GHG;

public class ProjectOtherLivestockQuantification
{
    public List<OtherLivestockGhg> Ghg { get; set; } = new();
}

using Zaldetor.Model.CFT.Dairys;

namespace Zaldetor.Model.Projects.PDRP.GHG;

public class ProjectDairyQuantification
{
    public List<DairyGhg> Ghg { get; set; } = new();
}

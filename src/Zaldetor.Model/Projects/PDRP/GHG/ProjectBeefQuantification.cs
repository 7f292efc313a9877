using Zaldetor.Model.CFT.Beefs;

namespace Zaldetor.Model.Projects.PDRP.GHG;

public class ProjectBeefQuantification
{
    public List<BeefGhg> Ghg { get; set; } = new();
}

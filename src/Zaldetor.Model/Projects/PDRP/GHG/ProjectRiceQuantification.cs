using Zaldetor.Model.CFT.Rices;

namespace Zaldetor.Model.Projects.PDRP.GHG;

public class ProjectRiceQuantification
{
    public List<RiceGhg> Ghg { get; set; } = new();
}

using Zaldetor.Model.CFT.Potatos;

namespace Zaldetor.Model.Projects.PDRP.GHG;

public class ProjectPotatoQuantification
{
    public List<PotatoGhg> Ghg { get; set; } = new();
}

using Zaldetor.Model.CFT.Potatos;

namespace Zaldetor.Model.Projects.PDRP.GHG;

public class BaselinePotatoQuantification
{
    public bool UseAverage { get; set; }
    public List<PotatoGhg> AverageGhg { get; set; } = new();
    public List<PotatoGhg> Year1 { get; set; } = new();
    public List<PotatoGhg> Year2 { get; set; } = new();
    public List<PotatoGhg> Year3 { get; set; } = new();
}

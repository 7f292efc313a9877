using Zaldetor.Model.CFT.Rices;

namespace Zaldetor.Model.Projects.PDRP.GHG;

public class BaselineRiceQuantification
{
    public bool UseAverage { get; set; }
    public List<RiceGhg> AverageGhg { get; set; } = new();
    public List<RiceGhg> Year1 { get; set; } = new();
    public List<RiceGhg> Year2 { get; set; } = new();
    public List<RiceGhg> Year3 { get; set; } = new();
}

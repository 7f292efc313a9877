using Zaldetor.Model.CFT.Beefs;

namespace Zaldetor.Model.Projects.PDRP.GHG;

public class BaselineBeefQuantification
{
    public bool UseAverage { get; set; }
    public List<BeefGhg> AverageGhg { get; set; } = new();
    public List<BeefGhg> Year1 { get; set; } = new();
    public List<BeefGhg> Year2 { get; set; } = new();
    public List<BeefGhg> Year3 { get; set; } = new();
}

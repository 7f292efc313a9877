using Zaldetor.Model.CFT.Dairys;

namespace Zaldetor.Model.Projects.PDRP.GHG;

public class BaselineDairyQuantification
{
    public bool UseAverage { get; set; }
    public List<DairyGhg> AverageGhg { get; set; } = new();
    public List<DairyGhg> Year1 { get; set; } = new();
    public List<DairyGhg> Year2 { get; set; } = new();
    public List<DairyGhg> Year3 { get; set; } = new();
}

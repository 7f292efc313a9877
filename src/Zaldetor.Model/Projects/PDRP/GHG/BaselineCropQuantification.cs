using Zaldetor.Model.CFT.Crops;

namespace Zaldetor.Model.Projects.PDRP.GHG;

public class BaselineCropQuantification
{
    public bool UseAverage { get; set; }
    public List<CropGhg> AverageGhg { get; set; } = new();
    public List<CropGhg> Year1 { get; set; } = new();
    public List<CropGhg> Year2 { get; set; } = new();
    public List<CropGhg> Year3 { get; set; } = new();
}

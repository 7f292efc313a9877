using Zaldetor.Model.CFT.Crops;

namespace Zaldetor.Model.Projects.PDRP.GHG;

public class ProjectCropQuantification
{
    public List<CropGhg> Ghg { get; set; } = new();
}

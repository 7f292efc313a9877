/*
 * Holds one baseline quantification per commodity; each computes its own annual emissions, and
 * nothing here combines them.
 */
namespace Zaldetor.Model.Projects.PDRP.GHG;

public class BaselineGhgQuantification
{
    public BaselineCropQuantification Crop { get; set; } = new();
    public BaselineRiceQuantification Rice { get; set; } = new();
    public BaselinePotatoQuantification Potato { get; set; } = new();
    public BaselineDairyQuantification Dairy { get; set; } = new();
    public BaselineBeefQuantification Beef { get; set; } = new();
    public BaselineOtherLivestockQuantification OtherLivestock { get; set; } = new();
}

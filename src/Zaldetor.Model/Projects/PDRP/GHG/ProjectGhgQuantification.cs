/*
 * One project quantification per commodity; crop, rice and potato average over distinct harvesting
 * years, other livestock over reporting years, and beef and dairy over assessment count.
 */
namespace Zaldetor.Model.Projects.PDRP.GHG;

public class ProjectGhgQuantification
{
    public ProjectCropQuantification Crop { get; set; } = new();
    public ProjectRiceQuantification Rice { get; set; } = new();
    public ProjectPotatoQuantification Potato { get; set; } = new();
    public ProjectDairyQuantification Dairy { get; set; } = new();
    public ProjectBeefQuantification Beef { get; set; } = new();
    public ProjectOtherLivestockQuantification OtherLivestock { get; set; } = new();
}

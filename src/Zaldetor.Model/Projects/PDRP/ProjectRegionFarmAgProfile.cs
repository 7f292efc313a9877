/*
 * One farm's profile: operation details, summary, region, soil type and form questions. It has no
 * status of its own; status sits on the containing section.
 */
namespace Zaldetor.Model.Projects.PDRP;

public class ProjectRegionFarmAgProfile
{
    public string OperationDetails { get; set; }
    public string Summary { get; set; }
    public string Region { get; set; }
    public string SoilType { get; set; }
    public List<FormQuestion> Questions { get; set; } = new();
}

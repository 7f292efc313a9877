/*
 * A computed area total kept alongside per-file parts, each holding its own area.
 */
namespace Zaldetor.Model.Projects.PIN;

public class ProjectComputedArea : CommonProjectInterestNoteEntity
{
    public double ComputedArea { get; set; }
    public List<ProjectComputedAreaPart> Parts { get; set; } = new();
}

namespace Zaldetor.Model.Projects;

public class ProjectAreaField
{
    public string Id { get; set; }
    public string Name { get; set; }
    public List<ProjectAreaFieldBoundaries> Boundaries { get; set; } = new();
    public List<ProjectAreaFieldBoundaries> Excluded { get; set; } = new();
}

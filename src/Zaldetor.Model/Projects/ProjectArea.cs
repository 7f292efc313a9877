namespace Zaldetor.Model.Projects;

public class ProjectArea
{
    public string OwnershipStatus { get; set; }
    public string BoundariesStatus { get; set; }
    public List<ProjectAreaField> Fields { get; set; } = new();
}

using Zaldetor.Model.Projects;

namespace Zaldetor.Model.Projects.PIN;

public class ProjectInterestNote
{
    public string Id { get; set; }
    public string PartitionId { get; set; }
    public string ProjectId { get; set; }
    public ProjectArea ProjectArea { get; set; } = new();
}

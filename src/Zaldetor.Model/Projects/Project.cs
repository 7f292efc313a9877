using Zaldetor.Model.Misc;

namespace Zaldetor.Model.Projects;

public class Project
{
    public string Id { get; set; }
    public string PartitionId { get; set; }
    public string ProjectOwnerId { get; set; }
    public string Title { get; set; }
    public string Status { get; set; }
    public Address Address { get; set; }
}

namespace Zaldetor.Model.Applications.Interest;

public class ProjectOwnerInterestApplication
{
    public string Id { get; set; }
    public string PartitionId { get; set; }
    public string Status { get; set; }
}

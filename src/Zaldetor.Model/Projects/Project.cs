/*
 * A project summary extended with a partition ID, an owner ID and a status.
 */
namespace Zaldetor.Model.Projects;

public class Project : ProjectShortWithStats
{
    public string PartitionId { get; set; }
    public string ProjectOwnerId { get; set; }
    public string Status { get; set; }
}

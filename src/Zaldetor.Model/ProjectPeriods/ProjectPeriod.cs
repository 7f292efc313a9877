/*
 * A period of a project, with its status and baseline results that start as an empty object.
 */
namespace Zaldetor.Model.ProjectPeriods;

public class ProjectPeriod
{
    public string Id { get; set; }
    public string PartitionId { get; set; }
    public string ProjectId { get; set; }
    public string Status { get; set; }
    public ProjectPeriodResults BaselineResults { get; set; } = new();
}

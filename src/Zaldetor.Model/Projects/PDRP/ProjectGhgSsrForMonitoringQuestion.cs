/*
 * One practice row in a monitoring list, identified by Id, with a three-state inclusion answer.
 */
namespace Zaldetor.Model.Projects.PDRP;

/// <summary>Included: 2 = not answered, 0 = no, 1 = yes.</summary>
public class ProjectGhgSsrForMonitoringQuestion
{
    public string Id { get; set; }
    public string Practice { get; set; }
    public int Included { get; set; } = 2;
}

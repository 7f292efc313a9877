/*
 * One monitored project activity with its parameters, data source and unit, QaQc procedures,
 * frequency and comments, all as strings.
 */
namespace Zaldetor.Model.Projects.PDRP;

public class ProjectActivityMonitoringEntry
{
    public string ProjectActivity { get; set; }
    public string Parameters { get; set; }
    public string DataSource { get; set; }
    public string DataUnit { get; set; }
    public string QaQcProcedures { get; set; }
    public string MonitoringFrequency { get; set; }
    public string Comments { get; set; }
}

/*
 * Holds a justification text and a list of monitoring questions, each carrying its own three-state
 * inclusion answer.
 */
using Zaldetor.Model.Projects.PIN;

namespace Zaldetor.Model.Projects.PDRP;

public class ProjectGhgSsrForMonitoring : CommonProjectInterestNoteEntity
{
    public string Justification { get; set; }
    public List<ProjectGhgSsrForMonitoringQuestion> Questions { get; set; } = new();
}

/*
 * A CommonProjectInterestNoteEntity section listing activity monitoring entries.
 */
using Zaldetor.Model.Projects.PIN;

namespace Zaldetor.Model.Projects.PDRP;

public class ProjectActivityMonitoring : CommonProjectInterestNoteEntity
{
    public List<ProjectActivityMonitoringEntry> Entries { get; set; } = new();
}

/*
 * A CommonProjectInterestNoteEntity section listing leakage entries.
 */
using Zaldetor.Model.Projects.PIN;

namespace Zaldetor.Model.Projects.PDRP;

public class Leakage : CommonProjectInterestNoteEntity
{
    public List<LeakageEntry> Entries { get; set; } = new();
}

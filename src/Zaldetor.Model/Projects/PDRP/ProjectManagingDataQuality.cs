/*
 * Data quality section: checklist items each flagged as provided or not, free text for other
 * items, and an uploaded records reference with its upload time.
 */
using Zaldetor.Model.Projects.PIN;

namespace Zaldetor.Model.Projects.PDRP;

public class ProjectManagingDataQuality : CommonProjectInterestNoteEntity
{
    public List<ProjectManagingDataQualityQuestion> Questions { get; set; } = new();
    public string OtherDescription { get; set; }
    public string Records { get; set; }
    public long RecordsUploadedAt { get; set; }
}

/*
 * One checklist item and whether a record for it was provided.
 */
namespace Zaldetor.Model.Projects.PDRP;

public class ProjectManagingDataQualityQuestion
{
    public string Item { get; set; }
    public bool RecordProvided { get; set; }
}

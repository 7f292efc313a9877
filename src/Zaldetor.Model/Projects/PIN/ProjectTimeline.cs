namespace Zaldetor.Model.Projects.PIN;

public class ProjectTimeline : CommonProjectInterestNoteEntity
{
    public string ImplementationStatus { get; set; }
    public string MonitoringStatus { get; set; }
    public int ProjectLength { get; set; }
    public long CreditingPeriodStartDate { get; set; }
}

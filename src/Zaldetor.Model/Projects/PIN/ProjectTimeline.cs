/*
 * Timeline section: implementation and monitoring status texts, an int project length and
 * monitoring frequency, and seven date fields.
 */
namespace Zaldetor.Model.Projects.PIN;

/// <summary>Dates are Unix timestamps in seconds; 0 means not set.</summary>
public class ProjectTimeline : CommonProjectInterestNoteEntity
{
    public string ImplementationStatus { get; set; }
    public string MonitoringStatus { get; set; }
    public int ProjectLength { get; set; }
    /// <summary>
    /// Because long defaults to 0, every date on a newly created timeline starts unset until a
    /// value is assigned.
    /// </summary>
    public long ProjectEndDate { get; set; }
    public long CommencementDate { get; set; }
    public long CreditingPeriodStartDate { get; set; }
    public long CreditingPeriodEndDate { get; set; }
    public long BaselineMeasurementDate { get; set; }
    public long FirstPeriodMeasurementDate { get; set; }
    public long FirstMonitoringDate { get; set; }
    public int MonitoringFrequency { get; set; }
}

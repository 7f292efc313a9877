/*
 * One scan of a project zone within a project period, with its status, due date, operator and
 * results.
 */
using Zaldetor.Model.Projects;
using Zaldetor.Model.Users;

namespace Zaldetor.Model.Measurements;

public class Measurement
{
    public string Id { get; set; }
    public string PartitionId { get; set; }
    public string ProjectId { get; set; }
    public string ProjectPeriodId { get; set; }
    public string Status { get; set; }
    public long ScanDueDate { get; set; }
    public ProjectShort Project { get; set; } = new();
    public UserShort Operator { get; set; } = new();
    /// <summary>
    /// Unlike the other object members, Zone has no initialiser and stays null until assigned.
    /// </summary>
    public Zone Zone { get; set; }
    public List<MeasurementResult> Results { get; set; } = new();
}

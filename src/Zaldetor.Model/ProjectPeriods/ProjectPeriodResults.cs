/*
 * Holds a single double, NetAbatement, which is 0 until set.
 */
namespace Zaldetor.Model.ProjectPeriods;

public class ProjectPeriodResults
{
    public double NetAbatement { get; set; }
}

/*
 * Wraps one project period record for creation.
 */
using Zaldetor.Model.ProjectPeriods;

namespace Zaldetor.Web.UI.Shared.Requests;

public class CreateProjectPeriodApiRequestDto
{
    public ProjectPeriod ProjectPeriod { get; set; }
}

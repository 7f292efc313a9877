/*
 * Selects by a ProjectId and a ProjectPeriodId, both plain strings.
 */
namespace Zaldetor.Web.UI.Shared.Requests;

public class PdrpForProjectApiRequestDto
{
    public string ProjectId { get; set; }
    public string ProjectPeriodId { get; set; }
}

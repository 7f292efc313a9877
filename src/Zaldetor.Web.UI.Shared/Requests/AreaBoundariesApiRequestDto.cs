/*
 * Two string lists: boundary entries and excluded boundary entries.
 */
namespace Zaldetor.Web.UI.Shared.Requests;

public class AreaBoundariesApiRequestDto
{
    public List<string> Boundaries { get; set; }
    public List<string> Excluded { get; set; }
}

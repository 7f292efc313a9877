/*
 * Carries a single string list, ActualFiles, which is null until assigned.
 */
namespace Zaldetor.Web.UI.Shared.Requests;

public class RemoveExcessiveApiRequestDto
{
    public List<string> ActualFiles { get; set; }
}

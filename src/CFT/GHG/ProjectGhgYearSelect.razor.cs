/*
 * Stores one selected project year, defaulting to the current year, and passes each new selection
 * to the parent's callback.
 */
using Microsoft.AspNetCore.Components;

namespace Zaldetor.Web.UI.Commons.Client.CFT.GHG;

public partial class ProjectGhgYearSelect
{
    [Parameter]
    public int ProjectYear { get; set; } = DateTime.Now.Year;

    [Parameter]
    public bool IsEditable { get; set; }

    [Parameter]
    public EventCallback<int> OnProjectYearChange { get; set; }

    private void ProjectYearChange(IEnumerable<int> value)
    {
        // An empty selection sets the year to 0.
        ProjectYear = value.FirstOrDefault();
        OnProjectYearChange.InvokeAsync(ProjectYear);
    }
}

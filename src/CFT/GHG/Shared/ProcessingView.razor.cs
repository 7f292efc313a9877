/*
 * Code-behind for a Blazor component showing one processing entry, with its index and an edit
 * flag, which hands that entry to the parent's callback when removal is requested.
 */
using Zaldetor.Web.UI.Commons.Client.CFT.Models.Misc;
using Zaldetor.Web.UI.Commons.Client.CFT.Potatos;
using Microsoft.AspNetCore.Components;

namespace Zaldetor.Web.UI.Commons.Client.CFT.GHG.Shared;

public partial class ProcessingView : ComponentBase
{
    [Parameter]
    public required Action<ProcessingFormModel> OnRemoveAction { get; set; }

    [Parameter]
    public int Index { get; set; }

    public void OnRemoveProcessing()
    {
        // Passes the bound Processing instance itself, not a copy's index, to the parent's
        // required callback.
        OnRemoveAction(Processing);
    }

    [Parameter]
    public ProcessingFormModel Processing { get; set; } = new ProcessingFormModel();

    [Parameter]
    public bool IsEditable { get; set; } = true;
}

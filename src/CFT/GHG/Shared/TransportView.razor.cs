/*
 * Code-behind for a component that shows one transport entry and passes that same entry back to
 * its parent when the user removes it.
 */
using Zaldetor.Web.UI.Commons.Client.CFT.Models.Misc;
using Microsoft.AspNetCore.Components;

namespace Zaldetor.Web.UI.Commons.Client.CFT.GHG.Shared;

public partial class TransportView : CommonDialogComponent
{
    [Parameter] public int Index { get; set; }

    [Parameter] public Action<TransportFormModel> OnRemoveAction { get; set; }

    public void OnRemoveTransport()
    {
        // The parent must supply OnRemoveAction, because it is invoked without a null check.
        OnRemoveAction.Invoke(Transport);
    }

    [Parameter] public TransportFormModel Transport { get; set; } = new();
    [Parameter] public bool IsEditable { get; set; } = true;
}

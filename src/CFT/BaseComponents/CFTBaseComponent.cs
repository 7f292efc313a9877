using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Zaldetor.Web.UI.Commons.Client.Shared.Misc.BackDrawer;

namespace Zaldetor.Web.UI.Commons.Client.CFT.BaseComponents;

/// <summary>
/// Base of the GHG drawers: the drawer's open state, closing it (which puts the page address back to the given route)
/// and changing the browser's address without leaving the page.
/// </summary>
public class CFTBaseComponent : BaseDrawerComponent
{
    [Parameter]
    public bool Open { get; set; }

    [Parameter]
    public EventCallback<bool> OpenChanged { get; set; }

    [Inject]
    protected IJSRuntime JSRuntime { get; set; }

    [Inject]
    protected NavigationManager NavigationManager { get; set; }

    protected async Task OnCloseDrawer(bool close, string uri)
    {
        Open = close;
        await OpenChanged.InvokeAsync(Open);
        if (!close)
        {
            ChangeUrl(uri);
        }
    }

    protected void ChangeUrl(string uri)
    {
        _ = JSRuntime.InvokeVoidAsync("history.replaceState", null, string.Empty, uri).AsTask();
    }
}

using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using MudBlazor;
using Zaldetor.Web.UI.Commons.Client.Input;
using Zaldetor.Web.UI.Commons.Client.Shared.Misc.BackDrawer;

namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN;

/// <summary>
/// A bulk-upload drawer: its open state, a loading flag, the file input it renders, and the page
/// address it shows while open (restored on close) without navigating.
/// </summary>
public class FileUploadBaseComponent : BaseDrawerComponent
{
    [Parameter] public bool Open { get; set; }
    [Parameter] public EventCallback<bool> OpenChanged { get; set; }

    [Inject] protected ISnackbar Toaster { get; set; }
    [Inject] protected IJSRuntime JSRuntime { get; set; }

    protected bool IsLoading { get; set; }
    protected FileUpload fileUpload = new();

    protected void ToggleLoading()
    {
        IsLoading = !IsLoading;
        StateHasChanged();
    }

    protected void ChangeUrl(string url) => _ = JSRuntime.InvokeVoidAsync("history.replaceState", null, "", url).AsTask();

    protected async Task OnCloseDrawer(bool open, string uri)
    {
        Open = open;
        await OpenChanged.InvokeAsync(open);
        if (!open)
            ChangeUrl(uri);
    }
}

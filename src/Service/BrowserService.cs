using Microsoft.JSInterop;

namespace Zaldetor.Web.UI.Commons.Client.Service;

/// <summary>
/// Browser actions that the cards call: open a link in a new tab and copy a text to the clipboard.
/// </summary>
public class BrowserService
{
    private readonly IJSRuntime jsRuntime;

    public BrowserService(IJSRuntime jsRuntime)
    {
        this.jsRuntime = jsRuntime;
    }

    public async Task OpenLinkAsync(string url)
    {
        await jsRuntime.InvokeVoidAsync("open", url, "_blank");
    }

    public async Task CopyToClipboardAsync(string text)
    {
        await jsRuntime.InvokeVoidAsync("navigator.clipboard.writeText", text);
    }
}

/*
 * Shows a short user profile with actions that copy the user's phone or email to the clipboard and
 * show a confirmation snackbar. Another action opens the user's admin detail page, which is
 * addressed by role and id.
 */
using Zaldetor.Model.Users;
using Zaldetor.Web.UI.Commons.Client.Service;
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace Zaldetor.Web.UI.Commons.Client.Shared.Users;

public partial class UserShortProfileInteractable
{
    [Parameter]
    public UserShort User { get; set; } = new UserShort();
    [Parameter]
    public string Role { get; set; } = string.Empty;
    [Parameter]
    public bool CanViewDetails { get; set; }
    [Parameter]
    public bool isLoading { get; set; }
    [Inject]
    private NavigationManager NavigationManager { get; set; }
    [Inject]
    private ISnackbar Toaster { get; set; }
    [Inject]
    private BrowserService BrowserService { get; set; }

    /// <summary>
    /// Despite the name, no call is placed. A missing or empty phone number does nothing, with no
    /// message.
    /// </summary>
    private async void CallPhone()
    {
        if (!string.IsNullOrEmpty(User.Phone))
        {
            await BrowserService.CopyToClipboardAsync(User.Phone);
            Toaster.Add($"{User.Name}'s phone was copied to clipboard!", Severity.Info);
        }
    }

    /// <summary>
    /// Despite the name, no email is sent. A missing or empty email address does nothing, with no
    /// message.
    /// </summary>
    private async void SendEmail()
    {
        if (!string.IsNullOrEmpty(User.Email))
        {
            await BrowserService.CopyToClipboardAsync(User.Email);
            Toaster.Add($"{User.Name}'s email was copied to clipboard!", Severity.Info);
        }
    }

    private void ViewDetails()
    {
         // Example: Role "manager" and Id 5 give "/admin/users/manager/5/view". An empty Role
         // leaves an empty path segment.
         NavigationManager.NavigateTo($"/admin/users/{Role}/{User.Id}/view");
    }
}

/*
 * Renders a user's contact card from code rather than markup: a flat MudPaper wraps a MudGrid
 * whose content comes from RenderDetails. While isLoading is true, the grid shows only the
 * skeleton loading component. Otherwise it shows rows for name, username, phone and email, each
 * built by DetailRow. When CanViewDetails is set, a button sits between the username and phone
 * rows and navigates to the user's admin view page.
 */
using Zaldetor.Model.Users;
using Zaldetor.Web.UI.Commons.Client.Service;
using Zaldetor.Web.UI.Commons.Client.Shared.Misc;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace Zaldetor.Web.UI.Commons.Client.Shared.Users;

public class UserProfileInteractable : ComponentBase
{
    /// <summary>
    /// SVG markup fragments passed as the MudIcon Icon value; the name and username rows share the
    /// profile icon.
    /// </summary>
    private const string ProfileIcon = "<g><rect fill=\"none\" height=\"24\" width=\"24\"/></g><g><path d=\"M12 2C6.48 2 2 6.48 2 12s4.48 10 10 10 10-4.48 10-10S17.52 2 12 2zm0 4c1.93 0 3.5 1.57 3.5 3.5S13.93 13 12 13s-3.5-1.57-3.5-3.5S10.07 6 12 6zm0 14c-2.03 0-4.43-.82-6.14-2.88C7.55 15.8 9.68 15 12 15s4.45.8 6.14 2.12C16.43 19.18 14.03 20 12 20z\"/></g>";
    private const string PhoneIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M6.62 10.79c1.44 2.83 3.76 5.14 6.59 6.59l2.2-2.2c.27-.27.67-.36 1.02-.24 1.12.37 2.33.57 3.57.57.55 0 1 .45 1 1V20c0 .55-.45 1-1 1-9.39 0-17-7.61-17-17 0-.55.45-1 1-1h3.5c.55 0 1 .45 1 1 0 1.25.2 2.45.57 3.57.11.35.03.74-.25 1.02l-2.2 2.2z\"/>";
    private const string EmailIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M20 4H4c-1.1 0-1.99.9-1.99 2L2 18c0 1.1.9 2 2 2h16c1.1 0 2-.9 2-2V6c0-1.1-.9-2-2-2zm0 4l-8 5-8-5V6l8 5 8-5v2z\"/>";

    [Inject]
    private NavigationManager NavigationManager { get; set; }

    [Inject]
    private ISnackbar Toaster { get; set; }

    [Inject]
    private BrowserService BrowserService { get; set; }

    [Parameter]
    public bool CanViewDetails { get; set; }

    [Parameter]
    public User User { get; set; } = new();
    [Parameter]
    public bool isLoading { get; set; }

    /// <summary>
    /// Sequence numbers restart at 0 inside every RenderFragment lambda, because each fragment
    /// keeps its own frame sequence. They must stay constant literals so the renderer's diff can
    /// match frames across renders.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudPaper>(0);
        builder.AddAttribute(1, "Elevation", 0);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(paper =>
        {
            paper.OpenComponent<MudGrid>(0);
            paper.AddAttribute(1, "Spacing", 4);
            paper.AddAttribute(2, "Justify", Justify.FlexStart);
            paper.AddAttribute(3, "Class", "pl-6 pr-6 pt-4 pb-4");
            // RenderDetails is converted from a method group, so it runs each time the grid
            // renders its child content, and changes to isLoading or User appear on re-render.
            paper.AddAttribute(4, "ChildContent", (RenderFragment)RenderDetails);
            paper.CloseComponent();
        }));
        builder.CloseComponent();
    }

    private void RenderDetails(RenderTreeBuilder builder)
    {
        // The early return makes the skeleton the grid's only child, so no detail row or button is
        // emitted while loading.
        if (isLoading)
        {
            builder.OpenComponent<UserProfileInteractableLoadingView>(0);
            builder.CloseComponent();
            return;
        }

        // Each row is inserted as its own region. The rows use sequences 1, 2, 6 and 7, and the
        // optional button uses 3 to 5, so the frames line up whether or not the button is present.
        builder.AddContent(1, DetailRow(ProfileIcon, "Profile", "Name", User?.Name));
        builder.AddContent(2, DetailRow(ProfileIcon, "Profile", "Username", User?.Username));

        if (CanViewDetails)
        {
            builder.OpenComponent<MudItem>(3);
            builder.AddAttribute(4, "lg", 12);
            builder.AddAttribute(5, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<LoadingButton>(0);
                item.AddAttribute(1, "Variant", Variant.Filled);
                item.AddAttribute(2, "Color", Color.Primary);
                // The label wraps the text returned by User.FriendlyRole(true) between View and
                // Details.
                item.AddAttribute(3, "Text", "View " + User.FriendlyRole(true) + " Details");
                item.AddAttribute(4, "LoadingText", "Opening...");
                // The callback is created for a string argument, which is ignored; the click only
                // calls ViewDetails.
                item.AddAttribute(5, "OnClick", EventCallback.Factory.Create<string>(this, (string _) => ViewDetails()));
                item.AddAttribute(6, "ShowArrowIcon", true);
                item.CloseComponent();
            }));
            builder.CloseComponent();
        }

        builder.AddContent(6, DetailRow(PhoneIcon, "Phone", "Phone", User?.Phone));
        builder.AddContent(7, DetailRow(EmailIcon, "Email", "Email", User?.Email));
    }

    /// <summary>
    /// Builds one full-width grid item. A left block at a quarter of the width holds the icon and
    /// the bold label, and the value follows in a word-break text. AddContent renders value as
    /// encoded text, so a null value renders nothing.
    /// </summary>
    private static RenderFragment DetailRow(string icon, string title, string label, object value) => builder =>
    {
        builder.OpenComponent<MudItem>(0);
        builder.AddAttribute(1, "lg", 12);
        builder.AddAttribute(2, "Class", "d-flex flex-row");
        builder.AddAttribute(3, "Style", "gap: 17px;");
        builder.AddAttribute(4, "ChildContent", (RenderFragment)(item =>
        {
            item.OpenElement(0, "div");
            item.AddAttribute(1, "class", "d-flex flex-row w-25");
            item.AddAttribute(2, "style", "gap: 17px;");
            item.OpenComponent<MudIcon>(3);
            item.AddAttribute(4, "Color", Color.Primary);
            item.AddAttribute(5, "Icon", icon);
            item.AddAttribute(6, "Title", title);
            item.CloseComponent();
            item.OpenComponent<MudText>(7);
            item.AddAttribute(8, "Typo", Typo.subtitle1);
            // AddMarkupContent inserts label without encoding so the b tag takes effect; every
            // call in this class passes a literal label.
            item.AddAttribute(9, "ChildContent", (RenderFragment)(text => text.AddMarkupContent(0, $"<b>{label}</b>")));
            item.CloseComponent();
            item.CloseElement();
            item.OpenComponent<MudText>(10);
            item.AddAttribute(11, "Class", "word-break");
            item.AddAttribute(12, "Typo", Typo.subtitle1);
            item.AddAttribute(13, "ChildContent", (RenderFragment)(text => text.AddContent(0, value)));
            item.CloseComponent();
        }));
        builder.CloseComponent();
    };

    private async void CallPhone()
    {
        await BrowserService.CopyToClipboardAsync(User.Phone);
        Toaster.Add($"{User.Name}'s phone was copied to clipboard!", Severity.Info);
    }

    private async void SendEmail()
    {
        await BrowserService.CopyToClipboardAsync(User.Email);
        Toaster.Add($"{User.Name}'s email was copied to clipboard!", Severity.Info);
    }

    private void ViewDetails()
    {
        // The route comes from the role and id, e.g. role Admin and id 42 give
        // /admin/users/Admin/42/view.
        NavigationManager.NavigateTo($"/admin/users/{User.Role}/{User.Id}/view");
    }
}

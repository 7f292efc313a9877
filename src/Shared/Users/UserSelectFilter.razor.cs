/*
 * Wraps a MudAutocomplete of user names and reports the chosen DropdownOptionViewModel through
 * OnUserSelect. On initialisation it sets the selection to an option with text All and raises the
 * callback. Typing runs SearchUser, which lists names from UserList, puts All first when
 * IsFilterSelected is set, takes the first match as UserName and resolves it through GetUser;
 * losing focus also runs GetUser. GetUser tries an exact case-insensitive match, then a substring
 * match, then falls back to an empty model.
 */
using Zaldetor.Web.UI.Shared.Model;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace Zaldetor.Web.UI.Commons.Client.Shared.Users;

public class UserSelectFilter : ComponentBase
{
    protected override void OnInitialized()
    {
        // UserName and User are overwritten here, so any values the parent passed for them are
        // replaced by All before the first render.
        UserName = "All";
        User = new() { Text = UserName };
        OnUserSelect.InvokeAsync(User);
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudAutocomplete<string>>(0);
        builder.AddAttribute(1, "Label", Label);
        builder.AddAttribute(2, "CoerceText", true);
        // Blur resolves whatever text is left in the box, so a typed name is reported even if no
        // suggestion was clicked.
        builder.AddAttribute(3, "OnBlur", EventCallback.Factory.Create<FocusEventArgs>(this, GetUser));
        // A null MaxItems lets every matching name appear in the list.
        builder.AddAttribute(4, "MaxItems", (int?)null);
        builder.AddAttribute(5, "Placeholder", Placeholder);
        builder.AddAttribute(6, "SearchFunc", new Func<string, CancellationToken, Task<IEnumerable<string>>>(SearchUser));
        builder.AddAttribute(7, "Variant", Variant.Text);
        builder.AddAttribute(8, "Value", UserName);
        builder.AddAttribute(9, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => UserName = value));
        builder.CloseComponent();
    }

    [Parameter]
    public bool IsMultiSelection { get; set; }

    [Parameter]
    public string UserName { get; set; } = string.Empty;

    [Parameter]
    public DropdownOptionViewModel User { get; set; } = new();

    [Parameter]
    public EventCallback<DropdownOptionViewModel> OnUserSelect { get; set; }

    [Parameter]
    public string Label { get; set; } = string.Empty;

    [Parameter]
    public string Placeholder { get; set; } = string.Empty;

    [Parameter]
    public List<DropdownOptionViewModel> UserList { get; set; } = new List<DropdownOptionViewModel>();

    [Parameter]
    public bool IsFilterSelected { get; set; }

    public async Task GetUser()
    {
        if (string.IsNullOrEmpty(this.UserName))
        {
            return;
        }

        // All maps to a new option only when filtering is on; otherwise All is looked up in
        // UserList like any other name.
        if (this.IsFilterSelected && this.UserName == "All")
        {
            this.User = new() { Text = "All" };
        }
        else
        {
            // Example: with UserList texts Ann and Joanna, ann matches Ann exactly, oan has no
            // exact match and falls back to Joanna, and zz yields an empty option.
            this.User = this.UserList.FirstOrDefault(p => string.Equals(p.Text, this.UserName, StringComparison.OrdinalIgnoreCase))
                ?? this.UserList.Where(p => p.Text.Contains(this.UserName, StringComparison.OrdinalIgnoreCase)).FirstOrDefault() ?? new();
        }

        await this.OnUserSelect.InvokeAsync(this.User);
    }

    private async Task<IEnumerable<string>> SearchUser(string value, CancellationToken token)
    {
        var usernames = new List<string>();
        if (this.IsFilterSelected)
        {
            usernames.AddRange(new List<string>() { "All" });
        }

        usernames.AddRange(this.UserList.Select(p => p.Text));

        // Distinct drops a second All if UserList already contains one, along with any repeated
        // names; the comparison is case-sensitive.
        var distinctUsernames = usernames.Distinct().ToArray();

        if (string.IsNullOrEmpty(value))
            return distinctUsernames;

        // The search both filters and selects: the first hit becomes UserName and is reported
        // through GetUser, so typing alone changes the selection. When nothing matches, UserName
        // is cleared and no callback fires.
        var res = distinctUsernames.Where(x => x.Contains(value, StringComparison.InvariantCultureIgnoreCase));
        this.UserName = res.FirstOrDefault() ?? string.Empty;
        if (!string.IsNullOrEmpty(this.UserName))
        {
            await this.GetUser();
        }

        return res;
    }
}

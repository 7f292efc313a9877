/*
 * Shows the Text parameter as centered, italic body text across the full width with 16px padding.
 * An empty Text renders an empty line with that styling.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace Zaldetor.Web.UI.Commons.Client.Shared.Misc;

public class NothingHere : ComponentBase
{
    [Parameter]
    public string Text { get; set; } = string.Empty;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudText>(0);
        builder.AddAttribute(1, "Typo", Typo.body1);
        builder.AddAttribute(2, "style", "width: 100%; padding: 16px; text-align: center; font-style: italic;");
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(content => content.AddContent(4, Text)));
        builder.CloseComponent();
    }
}

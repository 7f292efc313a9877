/*
 * Shows a full-width MudDialog with no header, containing only a large indeterminate progress bar.
 * The DialogVisible parameter decides whether it is open.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace Zaldetor.Web.UI.Commons.Client.Shared.Misc;
public class LoadingDialog : ComponentBase
{
    [Parameter]
    public bool DialogVisible { get; set; }

    /// <summary>
    /// Built once per component instance and reused on every render.
    /// </summary>
    private DialogOptions dialogOptions = new()
    {
        FullWidth = true,
        NoHeader = true
    };

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudDialog>(0);
        builder.AddAttribute(1, "Options", dialogOptions);
        builder.AddAttribute(2, "Visible", DialogVisible);
        // Writes the new value only into the parameter property. The next parent render passes
        // DialogVisible again and overrides it.
        builder.AddAttribute(3, "VisibleChanged", EventCallback.Factory.Create<bool>(this, (bool value) => { DialogVisible = value; }));
        builder.AddAttribute(4, "DialogContent", (RenderFragment)(content =>
        {
            content.OpenComponent<MudProgressLinear>(5);
            content.AddAttribute(6, "Color", Color.Primary);
            content.AddAttribute(7, "Size", Size.Large);
            content.AddAttribute(8, "Indeterminate", true);
            content.AddAttribute(9, "Class", "my-7");
            content.CloseComponent();
        }));
        builder.CloseComponent();
    }
}

/*
 * Covers the whole viewport with a half-transparent white layer above most content and centers an
 * indeterminate spinner on it. It has no parameters, so it is shown only by rendering it.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace Zaldetor.Web.UI.Commons.Client.Shared.Misc;
public class LoadingOverlay : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "style", "position: fixed; top: 0; left: 0; width: 100%; height: 100%; background-color: rgba(255, 255, 255, 0.5); z-index: 999;");
        builder.OpenElement(2, "div");
        // Putting the corner at 50% and then shifting back by half its own size centers the
        // spinner at any size.
        builder.AddAttribute(3, "style", "position: absolute; top: 50%; left: 50%; transform: translate(-50%, -50%);");
        builder.OpenComponent<MudProgressCircular>(4);
        builder.AddAttribute(5, "Color", Color.Primary);
        builder.AddAttribute(6, "Indeterminate", true);
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();
    }
}

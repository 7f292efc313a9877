/*
 * Renders a 30x30 icon inside a MudTooltip placed on the start side. The icon file comes from
 * Sdg.Code plus a suffix that GetImageStyle derives from Status. Clicking the icon calls the
 * JavaScript function openInNewTab with a fixed external URL. When ShowTooltipContent is true, the
 * tooltip shows a card colored from Sdg.Color, with a white icon variant, Sdg.Title and
 * Sdg.Description. Otherwise the tooltip content is empty.
 */
using Zaldetor.Model.Projects.PIN;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using MudBlazor;

namespace Zaldetor.Web.UI.Commons.Client.Shared.Projects;

public class SDGTooltip : ComponentBase
{
    [Parameter]
    public SdgChoice Sdg { get; set; } = new();

    [Parameter]
    public bool ShowTooltipContent { get; set; } = true;

    /// <summary>
    /// GetImageStyle compares this without regard to case. Null is allowed and selects the default
    /// suffix.
    /// </summary>
    [Parameter]
    public string Status { get; set; }

    [Inject]
    private IJSRuntime JSRuntime { get; set; }

    [Inject]
    private NavigationManager NavigationManager { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudTooltip>(0);
        builder.AddAttribute(1, "Color", Color.Surface);
        builder.AddAttribute(2, "Placement", Placement.Start);
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenComponent<MudImage>(4);
            content.AddAttribute(5, "Class", "ml-1 mt-1");
            content.AddAttribute(6, "Alt", Sdg.Code);
            content.AddAttribute(7, "Width", (int?)30);
            content.AddAttribute(8, "Height", (int?)30);
            // The path is the fixed folder, then the code, then the suffix. For Code "C" and
            // Status "Listed" it gives /images/sdg/CGray.svg.
            content.AddAttribute(9, "Src", "/images/sdg/" + Sdg.Code + GetImageStyle(Status));
            content.AddAttribute(10, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, NavigateToDetailsPage));
            content.CloseComponent();
        }));
        builder.AddAttribute(11, "TooltipContent", (RenderFragment)(tooltip =>
        {
            if (ShowTooltipContent)
            {
                tooltip.OpenElement(12, "div");
                tooltip.AddAttribute(13, "class", "d-flex flex-row");
                // Sdg.Color goes straight into the CSS background, so it must be a valid CSS
                // color. The text is white and depends on that background for contrast.
                tooltip.AddAttribute(14, "style", "min-width: 245px; min-height: 120px; max-width: 245px; background: " + Sdg.Color + "; color: white; border-radius: 8px; overflow: hidden; box-sizing: border-box; padding: 16px;");

                tooltip.OpenElement(15, "div");
                tooltip.AddAttribute(16, "style", "display: flex; justify-content: center; align-items: start; height: 100%;");
                tooltip.OpenComponent<MudImage>(17);
                tooltip.AddAttribute(18, "Style", "margin-top: 1rem; margin-right: 1rem");
                tooltip.AddAttribute(19, "Alt", Sdg.Code);
                tooltip.AddAttribute(20, "Width", (int?)30);
                tooltip.AddAttribute(21, "Height", (int?)30);
                // The card always uses the White.svg variant, whatever the Status.
                tooltip.AddAttribute(22, "Src", "/images/sdg/" + Sdg.Code + "White.svg");
                tooltip.CloseComponent();
                tooltip.CloseElement();

                tooltip.OpenElement(24, "div");
                tooltip.AddAttribute(25, "class", "w-75 d-flex flex-column");
                tooltip.AddAttribute(26, "style", "gap: 12px; text-align: left; overflow: hidden;");

                tooltip.OpenComponent<MudText>(27);
                tooltip.AddAttribute(28, "Style", "font-weight: 600; font-size: 14px; line-height: 16px; text-align: left;");
                tooltip.AddAttribute(29, "Typo", Typo.body1);
                tooltip.AddAttribute(30, "ChildContent", (RenderFragment)(title => title.AddContent(31, Sdg.Title)));
                tooltip.CloseComponent();

                tooltip.OpenComponent<MudText>(33);
                tooltip.AddAttribute(34, "Style", "font-size: 12px; text-align: left; overflow: hidden;");
                tooltip.AddAttribute(35, "Typo", Typo.body1);
                tooltip.AddAttribute(36, "ChildContent", (RenderFragment)(description => description.AddContent(37, Sdg.Description)));
                tooltip.CloseComponent();

                tooltip.CloseElement();
                tooltip.CloseElement();
            }
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Awaits the JS interop call, which throws if the page has no openInNewTab function
    /// registered.
    /// </summary>
    private async Task NavigateToDetailsPage()
    {
        await JSRuntime.InvokeVoidAsync("openInNewTab", "https://sdgs.un.org/goals");
    }

    private string GetImageStyle(string status)
    {
        // Through the null-conditional operator, a null status becomes a null switch value, which
        // matches no case and falls to default. For example, "Validated" lowercases to "validated"
        // and returns Outline.svg.
        switch (status?.ToLower())
        {
            case "listed":
                return "Gray.svg";
            case "validated":
                return "Outline.svg";
            // "verified" and any unknown status both give the plain .svg file.
            case "verified":
                return ".svg";
            default:
                return ".svg";
        }
    }
}

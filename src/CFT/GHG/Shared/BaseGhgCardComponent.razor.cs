/*
 * Renders one quantification as a MudBlazor card: a bold title built from Name and Index, a
 * coloured status label with icon, one chip per entry in Fields, and a net CO2e line, followed by
 * the caller's ChildContent. Status drives all of these together: the card background through
 * CardStyle, the label chosen in BuildContent, and whether NETCO2 or "N/A" is shown. Only
 * "computed" and "inProgress" are recognised, so any other value, including the empty default,
 * takes the grey branch. BuildRenderTree wraps BuildContent in MudCard and MudCardContent, and
 * BuildContent calls the static BuildStatus once per render.
 */
using Zaldetor.Web.UI.Commons.Client.Helper;
using Zaldetor.Web.UI.Shared.Constants;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace Zaldetor.Web.UI.Commons.Client.CFT.GHG.Shared;

public class GhgBaseCardComponent : ComponentBase
{
    private const string NotReadyIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M12 2C6.48 2 2 6.48 2 12s4.48 10 10 10 10-4.48 10-10S17.52 2 12 2zm1 15h-2v-6h2v6zm0-8h-2V7h2v2z\"/>";
    private const string ComputedIcon = "<g><rect fill=\"none\" height=\"24\" width=\"24\"/></g><g><path d=\"M19,3H5C3.9,3,3,3.9,3,5v14c0,1.1,0.9,2,2,2h14c1.1,0,2-0.9,2-2V5C21,3.9,20.1,3,19,3z M13.03,7.06L14.09,6l1.41,1.41 L16.91,6l1.06,1.06l-1.41,1.41l1.41,1.41l-1.06,1.06L15.5,9.54l-1.41,1.41l-1.06-1.06l1.41-1.41L13.03,7.06z M6.25,7.72h5v1.5h-5 V7.72z M11.5,16h-2v2H8v-2H6v-1.5h2v-2h1.5v2h2V16z M18,17.25h-5v-1.5h5V17.25z M18,14.75h-5v-1.5h5V14.75z\"/></g>";
    private const string NotComputedIcon = "<g><rect fill=\"none\" height=\"24\" width=\"24\"/></g><g><g><path d=\"M19,3H5C3.9,3,3,3.9,3,5v14c0,1.1,0.9,2,2,2h14c1.1,0,2-0.9,2-2V5C21,3.9,20.1,3,19,3z M19,19H5V5h14V19z\"/><rect height=\"1.5\" width=\"5\" x=\"6.25\" y=\"7.72\"/><rect height=\"1.5\" width=\"5\" x=\"13\" y=\"15.75\"/><rect height=\"1.5\" width=\"5\" x=\"13\" y=\"13.25\"/><polygon points=\"8,18 9.5,18 9.5,16 11.5,16 11.5,14.5 9.5,14.5 9.5,12.5 8,12.5 8,14.5 6,14.5 6,16 8,16\"/><polygon points=\"14.09,10.95 15.5,9.54 16.91,10.95 17.97,9.89 16.56,8.47 17.97,7.06 16.91,6 15.5,7.41 14.09,6 13.03,7.06 14.44,8.47 13.03,9.89\"/></g></g>";

    [Parameter] public required int Index { get; set; }
    [Parameter] public required string Name { get; set; } = "";
    [Parameter] public required List<string> Fields { get; set; }
    [Parameter] public required double NETCO2 { get; set; }
    [Parameter] public required string Status { get; set; } = "";
    [Parameter] public required RenderFragment ChildContent { get; set; }

    /// <summary>
    /// Comparison is exact and case-sensitive, so for example "Computed" or "" gets the grey
    /// default.
    /// </summary>
    private string CardStyle => Status switch
    {
        "computed" => "border-radius: 4px; background: #CEEFE8;",
        "inProgress" => "border-radius: 4px; background: #FAECEC;",
        _ => "border-radius: 4px; background: #EFEFEF;"
    };

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Sequence numbers are fixed literals so that Blazor's diff can match frames between
        // renders; keep them constant and unique within each builder when adding frames.
        builder.OpenComponent<MudCard>(0);
        builder.AddAttribute(1, "Style", CardStyle);
        builder.AddAttribute(2, "Elevation", 0);
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(card =>
        {
            card.OpenComponent<MudCardContent>(4);
            // The method group becomes a RenderFragment, so BuildContent writes into the builder
            // that MudCardContent supplies, not into the outer card builder.
            card.AddAttribute(5, "ChildContent", (RenderFragment)BuildContent);
            card.CloseComponent();
        }));
        builder.CloseComponent();
    }

    private void BuildContent(RenderTreeBuilder builder)
    {
        // This header div is closed at the second CloseElement after the status block, and the
        // status div opened below is closed just before it.
        builder.OpenElement(10, "div");
        builder.AddAttribute(11, "class", "d-flex justify-content-between align-center mb-2");
        builder.OpenComponent<MudText>(12);
        builder.AddAttribute(13, "Typo", Typo.h6);
        builder.AddAttribute(14, "Class", "mb-2");
        builder.AddAttribute(15, "ChildContent", (RenderFragment)(title =>
        {
            title.OpenElement(16, "b");
            title.AddContent(17, Name);
            title.AddContent(18, " GHG Quantification ");
            title.AddContent(19, Index);
            title.CloseElement();
        }));
        builder.CloseComponent();

        builder.OpenElement(20, "div");
        // Uses the same mapping as CardStyle: "inProgress" gives red "Not Ready", "computed" gives
        // green "Computed", and anything else gives grey "Not computed".
        if (Status == "inProgress")
            BuildStatus(builder, "#C0504E", NotReadyIcon, "Not Ready");
        else if (Status == "computed")
            BuildStatus(builder, "#00A17E", ComputedIcon, "Computed");
        else
            BuildStatus(builder, "#99A4AD", NotComputedIcon, "Not computed");
        builder.CloseElement();
        builder.CloseElement();

        // Fields must be non-null, because Count is read directly; an empty list renders no chips.
        for (var i = 0; i < Fields.Count; i++)
        {
            // The chip lambda runs later, when the chip renders, and C# shares one for-loop
            // variable across iterations; capturing i directly would read Fields[Fields.Count] and
            // throw, so each iteration copies it.
            var index = i;
            builder.OpenComponent<MudChip<string>>(40);
            // The background comes from the chip's position, so the same field can change colour
            // if the list is reordered.
            builder.AddAttribute(41, "Style", ServiceConstant.SetBackgroundColor(index));
            builder.AddAttribute(42, "ChildContent", (RenderFragment)(chip => chip.AddContent(43, Fields[index])));
            builder.CloseComponent();
        }

        var computed = Status == "computed";
        var textClass = computed ? "t-computed" : "t-pending";

        builder.OpenElement(50, "div");
        builder.AddAttribute(51, "class", "d-flex justify-content-between align-center mt-5 mb-3");
        builder.OpenElement(52, "div");
        builder.AddAttribute(53, "class", "d-flex flex-row w-75");
        builder.OpenComponent<MudIcon>(54);
        // Only the not-computed state greys the icon; when computed, the icon keeps its default
        // fill.
        if (!computed)
            builder.AddAttribute(55, "Style", "fill: #99A4AD;");
        builder.AddAttribute(56, "Icon", SVGConstant.CO2e);
        builder.CloseComponent();
        builder.OpenComponent<MudText>(57);
        builder.AddAttribute(58, "Class", $"f14-w600 {textClass}");
        builder.AddAttribute(59, "ChildContent", (RenderFragment)(text =>
        {
            text.OpenElement(60, "div");
            text.AddAttribute(61, "class", "d-flex flex-row");
            // The "2e" in a smaller nested MudText follows "NET CO" to form the unit. For example,
            // with NETCO2 = 12.5 and Status "computed", this reads "NET CO" "2e" " = 12.5 T";
            // otherwise it reads " = N/A".
            text.AddContent(62, "NET CO");
            text.OpenComponent<MudText>(63);
            text.AddAttribute(64, "Class", $"d-flex align-end f10-w600 {textClass}");
            text.AddAttribute(65, "ChildContent", (RenderFragment)(sub => sub.AddContent(66, "2e")));
            text.CloseComponent();
            if (computed)
            {
                text.AddContent(67, " = ");
                text.AddContent(68, NETCO2);
                text.AddContent(69, " T");
            }
            else
            {
                text.AddContent(70, " = N/A");
            }
            text.CloseElement();
        }));
        builder.CloseComponent();
        builder.CloseElement();
        // ChildContent is a sibling of the w-75 row inside the justify-content-between div, so
        // caller content sits on the same line, pushed to the right end.
        builder.AddContent(71, ChildContent);
        builder.CloseElement();
    }

    /// <summary>
    /// Writes directly into the caller's builder with sequences 21 to 31, which fall between the
    /// header's 10 to 19 and the chips' 40, so the numbering stays increasing within BuildContent.
    /// </summary>
    private static void BuildStatus(RenderTreeBuilder builder, string color, string icon, string label)
    {
        builder.OpenComponent<MudText>(21);
        builder.AddAttribute(22, "Style", $"color: {color}; font-family: Open Sans; font-size: 14px; font-weight: 500;");
        builder.AddAttribute(23, "Typo", Typo.h6);
        builder.AddAttribute(24, "ChildContent", (RenderFragment)(text =>
        {
            text.OpenElement(25, "div");
            text.AddAttribute(26, "class", "d-flex flex-row align-center");
            text.AddAttribute(27, "style", "gap: 8px;");
            text.OpenComponent<MudIcon>(28);
            text.AddAttribute(29, "Icon", icon);
            text.AddAttribute(30, "Style", $"fill: {color};");
            text.CloseComponent();
            text.AddContent(31, label);
            text.CloseElement();
        }));
        builder.CloseComponent();
    }
}

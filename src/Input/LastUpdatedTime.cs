using Zaldetor.CosmosDB.Extensions;
using Zaldetor.Web.UI.Commons.Client.BrowserTime;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace Zaldetor.Web.UI.Commons.Client.Input;

public class LastUpdatedTime : ComponentBase
{
    /// <summary>
    /// <para> <remarks> The last update time as a unix ticks value.</remarks> </para>
    /// <para> <remarks> It is shown in the browser's local time.</remarks> </para>
    /// This will provides the updated times in the following format:
    /// <example> This page last updated at: DateTime </example>
    /// </summary>
    [Parameter]
    public long UpdatedAt { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (UpdatedAt == 0)
        {
            builder.OpenComponent<MudAlert>(0);
            builder.AddAttribute(1, "Class", "mud-alert-bg-color");
            builder.AddAttribute(2, "Style", "width: auto;");
            builder.AddAttribute(3, "Severity", Severity.Normal);
            builder.AddAttribute(4, "ChildContent", (RenderFragment)(contentBuilder =>
            {
                contentBuilder.AddContent(5, "No updates yet...");
            }));
            builder.CloseComponent();
            return;
        }

        builder.OpenComponent<MudAlert>(6);
        builder.AddAttribute(7, "Class", "mud-alert-bg-color");
        builder.AddAttribute(8, "Style", "width: auto;");
        builder.AddAttribute(9, "Severity", Severity.Error);
        builder.AddAttribute(10, "ChildContent", (RenderFragment)(contentBuilder =>
        {
            contentBuilder.AddMarkupContent(11, "\r\n        This page last updated at: ");
            contentBuilder.OpenElement(12, "b");
            contentBuilder.OpenComponent<ToLocal>(13);
            contentBuilder.AddAttribute(14, "DateTime", UpdatedAt.ToLocalDateTime());
            contentBuilder.CloseComponent();
            contentBuilder.CloseElement();
        }));
        builder.CloseComponent();
    }
}

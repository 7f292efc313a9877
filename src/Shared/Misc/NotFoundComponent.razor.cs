/*
 * Renders a fixed not-found message. A MudGrid, centered horizontally, holds one MudItem sized 3
 * at the lg breakpoint, which contains an h4 heading and a line of body text. It has no parameters
 * or state, so every use shows the same text.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace Zaldetor.Web.UI.Commons.Client.Shared.Misc;

public class NotFoundComponent : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudGrid>(0);
        builder.AddAttribute(1, "Justify", Justify.Center);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(grid =>
        {
            grid.OpenComponent<MudItem>(3);
            grid.AddAttribute(4, "lg", 3);
            grid.AddAttribute(5, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<MudText>(6);
                item.AddAttribute(7, "Typo", Typo.h4);
                item.AddAttribute(8, "Class", "mb-8");
                // Sequence numbers only need to stay stable for each source position, so skipping
                // from 10 to 12 has no effect on how the diff matches frames.
                item.AddAttribute(9, "ChildContent", (RenderFragment)(title => title.AddContent(10, "Sorry :(")));
                item.CloseComponent();

                item.OpenComponent<MudText>(12);
                item.AddAttribute(13, "Typo", Typo.body1);
                item.AddAttribute(14, "Class", "mb-5");
                item.AddAttribute(15, "ChildContent", (RenderFragment)(message => message.AddContent(16, "Can't locate this item.")));
                item.CloseComponent();
            }));
            grid.CloseComponent();
        }));
        builder.CloseComponent();
    }
}

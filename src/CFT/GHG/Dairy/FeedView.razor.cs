/*
 * Renders a bold section title, then one FeedComponentView for each model in FeedComponents, then
 * an "Add Feed" button when IsEditable is true. The list object is modified in place, so the
 * parent that passed it sees every change. Adding appends a model tagged with Title. Each child
 * removes its own model through a callback, after which this component re-renders.
 */
using Zaldetor.Web.UI.Commons.Client.CFT.Models.Dairys;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

using MudBlazor;

namespace Zaldetor.Web.UI.Commons.Client.CFT.GHG.Dairy;

public class FeedView : ComponentBase
{
    /// <summary>
    /// SVG path markup that the button shows as its start icon.
    /// </summary>
    private const string AddIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 13h-6v6h-2v-6H5v-2h6V5h2v6h6v2z\"/>";

    [Parameter]
    public List<FeedComponentFormModel> FeedComponents { get; set; } = new();

    [Parameter]
    public bool IsEditable { get; set; } = true;

    [Parameter]
    public string Title { get; set; } = string.Empty;

    [Parameter]
    public string Subtitle { get; set; } = string.Empty;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudItem>(0);
        builder.AddAttribute(1, "lg", 12);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(itemBuilder =>
        {
            itemBuilder.OpenComponent<MudText>(3);
            itemBuilder.AddAttribute(4, "ChildContent", (RenderFragment)(textBuilder =>
            {
                textBuilder.OpenElement(5, "b");
                textBuilder.AddContent(6, Title);
                textBuilder.CloseElement();
            }));
            itemBuilder.CloseComponent();
        }));
        builder.CloseComponent();

        for (int index = 0; index < FeedComponents.Count; index++)
        {
            int current = index;
            // The child gets a 1-based position, so the first model is shown as 1.
            int displayIndex = index + 1;

            // Every child reuses sequence number 7, as Blazor expects for output built in a loop.
            // With no key set, children are matched by position, so a removal shifts the later
            // models onto the existing child instances.
            builder.OpenComponent<FeedComponentView>(7);
            builder.AddAttribute(8, "Title", Title);
            builder.AddAttribute(9, "IsEditable", IsEditable);
            builder.AddAttribute(10, "Index", displayIndex);
            builder.AddAttribute(11, "FeedComponents", FeedComponents[current]);
            // List.Remove uses the model's Equals and removes only the first match.
            builder.AddAttribute(12, "OnRemoveAction", new Action<FeedComponentFormModel>(OnRemoveFeedComponents));
            builder.CloseComponent();
        }

        if (IsEditable)
        {
            builder.OpenComponent<MudItem>(13);
            builder.AddAttribute(14, "md", 12);
            builder.AddAttribute(15, "lg", 12);
            builder.AddAttribute(16, "ChildContent", (RenderFragment)(itemBuilder =>
            {
                itemBuilder.OpenComponent<MudButton>(17);
                itemBuilder.AddAttribute(18, "Class", "mt-3");
                // An EventCallback created with this as receiver re-renders the component after
                // the click, so OnAddFeedComponents needs no StateHasChanged.
                itemBuilder.AddAttribute(19, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnAddFeedComponents()));
                itemBuilder.AddAttribute(20, "Variant", Variant.Filled);
                itemBuilder.AddAttribute(21, "StartIcon", AddIcon);
                itemBuilder.AddAttribute(22, "Color", Color.Primary);
                itemBuilder.AddAttribute(23, "ChildContent", (RenderFragment)(buttonBuilder =>
                {
                    buttonBuilder.AddContent(24, "Add Feed");
                }));
                itemBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }
    }

    private void OnAddFeedComponents()
    {
        // Setting herd_section to Title ties the new entry to this section.
        FeedComponents.Add(new() { herd_section = Title });
    }

    public void OnRemoveFeedComponents(FeedComponentFormModel feedComponent)
    {
        FeedComponents.Remove(feedComponent);

        // The remove callback is a plain Action rather than an EventCallback, so Blazor does not
        // re-render on its own and needs this call.
        StateHasChanged();
    }
}

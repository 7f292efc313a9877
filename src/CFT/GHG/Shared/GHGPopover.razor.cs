/*
 * Shows a popover asking whether to delete a quantification, with its open state two-way bound
 * through IsOpenPopover and IsOpenPopoverChanged. "Yes" is a LoadingButton that runs Reject, which
 * flips the open flag, reports it to the parent and then awaits OnReject. "No" runs Close, which
 * only flips the flag and reports it. Both flip the current value rather than setting it to false,
 * so the parent's bound value decides the final state.
 */
using Zaldetor.Web.UI.Commons.Client.Shared.Misc;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace Zaldetor.Web.UI.Commons.Client.CFT.GHG.Shared;

public class GHGPopover : ComponentBase
{
    [Parameter] public bool IsOpenPopover { get; set; }
    [Parameter] public EventCallback<bool> IsOpenPopoverChanged { get; set; }
    [Parameter] public EventCallback OnReject { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudPopover>(0);
        builder.AddAttribute(1, "Open", IsOpenPopover);
        builder.AddAttribute(2, "OverflowBehavior", (OverflowBehavior)3);
        builder.AddAttribute(3, "AnchorOrigin", Origin.TopLeft);
        builder.AddAttribute(4, "TransformOrigin", Origin.TopLeft);
        // With Paper off, the popover draws no surface of its own; the outlined MudPaper below
        // provides the visible frame and padding.
        builder.AddAttribute(5, "Paper", false);
        builder.AddAttribute(6, "ChildContent", (RenderFragment)(popover =>
        {
            popover.OpenComponent<MudPaper>(7);
            popover.AddAttribute(8, "Outlined", true);
            popover.AddAttribute(9, "Class", "px-4 py-8");
            popover.AddAttribute(10, "ChildContent", (RenderFragment)BuildContent);
            popover.CloseComponent();
        }));
        builder.CloseComponent();
    }

    private void BuildContent(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudText>(11);
        builder.AddAttribute(12, "ChildContent", (RenderFragment)(text =>
            text.AddMarkupContent(13, "<b>Do you want to delete this quantification?</b>")));
        builder.CloseComponent();

        builder.OpenElement(14, "div");
        builder.AddAttribute(15, "class", "d-flex flex-row justify-content-center mt-4");
        builder.AddAttribute(16, "style", "gap: 10px;");

        builder.OpenComponent<LoadingButton>(17);
        // Reject is passed as a plain Func<Task>, not as an EventCallback bound to this component,
        // so Blazor does not re-render this component for it automatically.
        builder.AddAttribute(18, "OnClickFunc", new Func<Task>(Reject));
        builder.AddAttribute(19, "Variant", Variant.Filled);
        builder.AddAttribute(20, "Color", Color.Success);
        builder.AddAttribute(21, "Text", "Yes");
        builder.AddAttribute(22, "LoadingText", "Deleting...");
        builder.CloseComponent();

        builder.OpenComponent<MudButton>(23);
        // The factory binds this EventCallback to this component, so Blazor re-renders it after
        // Close completes.
        builder.AddAttribute(24, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Close));
        builder.AddAttribute(25, "Variant", Variant.Filled);
        builder.AddAttribute(26, "Color", Color.Error);
        builder.AddAttribute(27, "ChildContent", (RenderFragment)(text => text.AddContent(28, "No")));
        builder.CloseComponent();

        builder.CloseElement();
    }

    private async Task Close()
    {
        // Only the local copy changes here; on the parent's next render, IsOpenPopover is
        // overwritten with whatever value the parent stores.
        IsOpenPopover = !IsOpenPopover;
        await IsOpenPopoverChanged.InvokeAsync(IsOpenPopover);
    }

    private async Task Reject()
    {
        // The new open state is reported before OnReject is awaited, so the parent can hide the
        // popover before the delete handler runs.
        IsOpenPopover = !IsOpenPopover;
        await IsOpenPopoverChanged.InvokeAsync(IsOpenPopover);
        await OnReject.InvokeAsync();
        // An explicit re-render is needed because this method runs through the Func delegate
        // rather than an EventCallback.
        StateHasChanged();
    }
}

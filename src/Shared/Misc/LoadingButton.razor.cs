/*
 * Wraps MudButton with a loading state. Clicking a plain button marks it busy and re-renders it
 * disabled, with a spinner and LoadingText. It then awaits the OnClick callback and then
 * OnClickFunc, and restores the normal look afterwards. IsLoading is the only internal state.
 * ToggleLoading flips it and forces a render, and OnButtonClick calls it once before and once
 * after the awaited work so the two flips pair up.
 */
using Zaldetor.CosmosDB.Extensions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace Zaldetor.Web.UI.Commons.Client.Shared.Misc;

public class LoadingButton : ComponentBase
{   
    [Parameter]
    public EventCallback<string> OnClick { get; set; }

    [Parameter]
    public required Func<Task> OnClickFunc { get; set; }

    /// <summary>
    /// This is not a parameter. Only ToggleLoading sets it, and BuildRenderTree reads it for
    /// Disabled and for the spinner branch.
    /// </summary>
    private bool IsLoading = false;
    [Parameter]
    public bool ShowIcon { get; set; }

    [Parameter]
    public string Icon { get; set; } = string.Empty;

    /// <summary>
    /// Prefix for the zaldetor-id attribute. String concatenation treats a null value as empty.
    /// </summary>
    [Parameter]
    public string ZaldetorId { get; set; }

    [Parameter]
    public string Text { get; set; } = string.Empty;

    [Parameter]
    public string LoadingText { get; set; } = string.Empty;

    [Parameter]
    public bool ShowArrowIcon { get; set; } = false;

    [Parameter]
    public string Class { get; set; } = string.Empty;

    [Parameter]
    public string Style { get; set; } = string.Empty;

    [Parameter]
    public Color Color { get; set; }

    [Parameter]
    public Variant Variant { get; set; }

    [Parameter]
    public ButtonType ButtonType { get; set; }

    [Parameter]
    public bool IsDisabled { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudButton>(0);
        // The id joins this prefix with Text passed through ConvertToLowerSnakeCase, so it depends
        // on both values.
        builder.AddAttribute(1, "zaldetor-id", ZaldetorId + Text.ConvertToLowerSnakeCase(true));
        // Disabled while loading, so the button cannot be clicked again until the running handler
        // finishes.
        builder.AddAttribute(2, "Disabled", IsLoading || IsDisabled);
        builder.AddAttribute(3, "Color", Color);
        builder.AddAttribute(4, "Class", Class);
        builder.AddAttribute(5, "StartIcon", OnShowIcon());
        // Created with this component as receiver, so the component also re-renders through the
        // normal event path after OnButtonClick completes.
        builder.AddAttribute(6, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnButtonClick));
        builder.AddAttribute(7, "ButtonType", ButtonType);
        builder.AddAttribute(8, "Variant", Variant);
        builder.AddAttribute(9, "Style", Style);
        builder.AddAttribute(10, "ChildContent", (RenderFragment)(content =>
        {
            // The spinner shows only when loading and not disabled by the parent. If IsDisabled is
            // true during loading, Text is shown instead of LoadingText.
            if (!IsDisabled && IsLoading)
            {
                content.OpenComponent<MudProgressCircular>(11);
                content.AddAttribute(12, "Class", "mr-2");
                content.AddAttribute(13, "Size", Size.Small);
                content.AddAttribute(14, "Color", Color.Secondary);
                content.AddAttribute(15, "Indeterminate", true);
                content.CloseComponent();
                content.AddContent(16, LoadingText);
                return;
            }
            content.AddContent(17, Text);
            if (ShowArrowIcon)
            {
                content.AddMarkupContent(18, "<svg class=\"ml-2\" xmlns=\"http://www.w3.org/2000/svg\" width=\"16\" height=\"16\" viewBox=\"0 0 16 16\" fill=\"none\"><path d=\"M7.99984 2.6665L7.05984 3.6065L10.7798 7.33317H2.6665V8.6665H10.7798L7.05984 12.3932L7.99984 13.3332L13.3332 7.99984L7.99984 2.6665Z\" fill=\"white\"></path></svg>");
            }
        }));
        builder.CloseComponent();
    }

    public async Task OnButtonClick()
    {
        // Only ButtonType.Button runs the callbacks. Buttons of other types render the same but do
        // nothing here.
        if(ButtonType is ButtonType.Button)
        {
            ToggleLoading();
            try
            {
                // InvokeAsync with no argument passes default(string), which is null. It is
                // awaited before OnClickFunc, so the two callbacks run one after the other.
                await OnClick.InvokeAsync();
                if (OnClickFunc is not null) await OnClickFunc();
            }
            finally
            {
                // Sits in finally so that an exception from either callback still flips IsLoading
                // back and re-enables the button. The exception then propagates.
                ToggleLoading();
            }
        }
    }

    public string OnShowIcon()
    {
        // Returns Icon only when ShowIcon is set and Icon is non-empty. Otherwise StartIcon
        // receives an empty string.
        if (ShowIcon && !string.IsNullOrEmpty(Icon))
        {
            return Icon;
        }
        return string.Empty;
    }

    private void ToggleLoading()
    {
        // This is a flip, not a set, so it stays correct only when calls are paired as in
        // OnButtonClick. StateHasChanged is needed because the first flip runs before any await,
        // and the spinner must appear while the callbacks run.
        IsLoading = !IsLoading;
        StateHasChanged();
    }
}

using System;
using System.Threading.Tasks;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

using MudBlazor;

namespace Zaldetor.Web.UI.Commons.Client.Shared.Misc
{
    /// <summary>
    /// Represents a progress button component.
    /// </summary>
    public class ProgressButton : ComponentBase
    {
        private bool IsLoading;

        /// <summary>
        /// Gets or sets the click event handler.
        /// </summary>
        [Parameter]
        public required Func<Task> OnClick { get; set; }

        /// <summary>
        /// Gets or sets the text of the button.
        /// </summary>
        [Parameter]
        public string Text { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the color of the button.
        /// </summary>
        [Parameter]
        public Color Color { get; set; }

        /// <summary>
        /// Gets or sets the CSS class of the button.
        /// </summary>
        [Parameter]
        public string Class { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the icon of the button.
        /// </summary>
        [Parameter]
        public string Icon { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the variant of the button.
        /// </summary>
        [Parameter]
        public Variant Variant { get; set; }

        /// <summary>
        /// Gets or sets the type of the button.
        /// </summary>
        [Parameter]
        public ButtonType ButtonType { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the button is disabled.
        /// </summary>
        [Parameter]
        public bool IsDisabled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the button has an indeterminate state.
        /// </summary>
        [Parameter]
        public bool Indeterminate { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to show the icon.
        /// </summary>
        [Parameter]
        public bool ShowIcon { get; set; }

        /// <summary>
        /// Gets or sets the value of the button.
        /// </summary>
        [Parameter]
        public int Value { get; set; }

        /// <summary>
        /// Gets or sets the total number of items.
        /// </summary>
        [Parameter]
        public int Total { get; set; } = 100;

        /// <summary>
        /// Gets or sets the event callback for value changes.
        /// </summary>
        [Parameter]
        public EventCallback<int> ValueChanged { get; set; }

        /// <summary>
        /// Gets or sets the event callback for total changes.
        /// </summary>
        [Parameter]
        public EventCallback<int> TotalChanged { get; set; }

        /// <summary>
        /// Determines which icon to show.
        /// </summary>
        /// <returns>The icon if it should be shown, otherwise an empty string.</returns>
        public string OnShowIcon()
        {
            return ShowIcon && !string.IsNullOrEmpty(Icon) ? Icon : string.Empty;
        }

        /// <summary>
        /// Handles the button click event.
        /// </summary>
        public async Task OnButtonClick()
        {
            if (ButtonType == ButtonType.Button)
            {
                ToggleLoading();

                try
                {
                    await OnClick();
                }
                finally
                {
                    ToggleLoading();
                }
            }
        }

        /// <summary>
        /// Toggles the loading state of the button.
        /// </summary>
        private void ToggleLoading()
        {
            IsLoading = !IsLoading;
            StateHasChanged();
        }

        /// <inheritdoc/>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<MudButton>(0);
            __builder.AddAttribute(1, "StartIcon", OnShowIcon());
            __builder.AddAttribute(2, "Disabled", IsLoading || IsDisabled);
            __builder.AddAttribute(3, "Color", Color);
            __builder.AddAttribute(4, "Class", Class);
            __builder.AddAttribute(5, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnButtonClick));
            __builder.AddAttribute(6, "ButtonType", ButtonType!);
            __builder.AddAttribute(7, "Variant", Variant);
            __builder.AddAttribute(8, "ChildContent", (RenderFragment)(__builder2 =>
            {
                if (!IsDisabled && IsLoading)
                {
                    __builder2.OpenComponent<MudProgressLinear>(9);
                    __builder2.AddAttribute(10, "Value", (double)Value);
                    __builder2.AddAttribute(11, "Max", (double)Total);
                    __builder2.AddAttribute(12, "Style", "width: 200px;");
                    __builder2.AddAttribute(13, "Color", Color.Primary);
                    __builder2.AddAttribute(14, "Size", Size.Small);
                    __builder2.AddAttribute(15, "Indeterminate", Indeterminate);
                    __builder2.CloseComponent();
                    return;
                }

                __builder2.AddContent(16, Text);
            }

            ));
            __builder.CloseComponent();
        }
    }
}

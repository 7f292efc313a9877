/*
 * Renders one manure-management card by hand with a RenderTreeBuilder instead of Razor markup.
 * BuildRenderTree builds the card shell and hands off to BuildHeader for the title and optional
 * remove button. It also hands off to BuildGrid for the inputs, which uses BuildSelect for both
 * drop-downs. Every input reads from and writes straight into the shared Manure object, so the
 * parent sees edits with no extra callback, and only removal goes back through OnRemoveAction.
 * IsEditable is read on each render, so one flag switches the read-only fields, the disabled
 * slider and the hidden button together.
 */
using System.Linq.Expressions;
using Zaldetor.Web.UI.Commons.Client.CFT.Misc;
using Zaldetor.Web.UI.Commons.Client.CFT.Models.Misc;
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Model;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace Zaldetor.Web.UI.Commons.Client.CFT.GHG.Dairy
{
    public class ManureView : ComponentBase
    {
        /// <summary>
        /// Raw SVG path markup in the same form as MudBlazor's built-in icon strings, passed to the
        /// remove button as its StartIcon.
        /// </summary>
        private const string RemoveIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 6.41L17.59 5 12 10.59 6.41 5 5 6.41 10.59 12 5 17.59 6.41 19 12 13.41 17.59 19 19 17.59 13.41 12z\"/>";

        /// <summary>
        /// Receives the whole entry object rather than an index, so the parent, which owns the
        /// list, decides how to find and drop it.
        /// </summary>
        [Parameter]
        public required Action<ManureFormModel> OnRemoveAction { get; set; }
        /// <summary>
        /// Shown unchanged in the title but reduced by one in every element id, so Index 2 gives
        /// "Manure Management 2" and ids ending in "_1_".
        /// </summary>
        [Parameter]
        public int Index { get; set; }
        /// <summary>
        /// Edited in place: each ValueChanged handler below assigns into this instance, so the
        /// parent's list entry changes directly.
        /// </summary>
        [Parameter]
        public ManureFormModel Manure { get; set; } = new();

        [Parameter]
        public bool IsEditable { get; set; } = true;

        [Parameter]
        public List<SelectModel> AnimalCategory { get; set; } = new();

        /// <summary>
        /// Only forwards the entry; the card does not hide itself, so it disappears only when the
        /// parent re-renders without it.
        /// </summary>
        public void OnRemoveManureManagement() =>
            OnRemoveAction.Invoke(Manure);

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudCard>(0);
            builder.AddAttribute(1, "Square", true);
            builder.AddAttribute(2, "Class", "mt-3 custom-cart");
            builder.AddAttribute(3, "Elevation", 0);
            // Sequence numbers only need to be stable per call site within one builder, so each
            // nested fragment and helper method starts its own numbering again.
            builder.AddAttribute(4, "ChildContent", (RenderFragment)(card =>
            {
                card.OpenComponent<MudCardHeader>(5);
                card.AddAttribute(6, "Class", "custom-cart-header spread-content center-content-vertical");
                card.AddAttribute(7, "ChildContent", (RenderFragment)BuildHeader);
                card.CloseComponent();

                card.OpenComponent<MudCardContent>(8);
                card.AddAttribute(9, "ChildContent", (RenderFragment)(content =>
                {
                    content.OpenComponent<MudGrid>(10);
                    content.AddAttribute(11, "Class", "pa-3");
                    content.AddAttribute(12, "ChildContent", (RenderFragment)BuildGrid);
                    content.CloseComponent();
                }));
                card.CloseComponent();
            }));
            builder.CloseComponent();
        }

        private void BuildHeader(RenderTreeBuilder header)
        {
            header.OpenComponent<MudText>(0);
            header.AddAttribute(1, "Typo", Typo.h6);
            header.AddAttribute(2, "ChildContent", (RenderFragment)(title =>
            {
                title.AddContent(3, "Manure Management ");
                // Index is added as its own content frame after the fixed text.
                title.AddContent(4, Index);
            }));
            header.CloseComponent();

            // Without edit rights the button is not rendered at all, rather than disabled.
            if (IsEditable)
            {
                header.OpenComponent<MudButton>(5);
                header.AddAttribute(6, "Class", "c-white");
                header.AddAttribute(7, "Variant", Variant.Text);
                // Creating the callback with this as receiver makes Blazor re-render this
                // component after the handler runs.
                header.AddAttribute(8, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnRemoveManureManagement));
                header.AddAttribute(9, "StartIcon", RemoveIcon);
                header.AddAttribute(10, "ChildContent", (RenderFragment)(button => button.AddContent(11, "Remove")));
                header.CloseComponent();
            }
        }

        private void BuildGrid(RenderTreeBuilder grid)
        {
            grid.OpenComponent<MudItem>(0);
            grid.AddAttribute(1, "lg", 12);
            // With Index 1 this id becomes "manure_herd_section_0_select"; Index 0 would give
            // "-1".
            grid.AddAttribute(2, "ChildContent", (RenderFragment)(item => BuildSelect(
                item,
                "Animal category",
                $"manure_herd_section_{Index - 1}_select",
                "Choose animal category",
                () => Manure.herd_section,
                Manure.herd_section,
                value => { Manure.herd_section = value; },
                AnimalCategory)));
            grid.CloseComponent();

            grid.OpenComponent<MudItem>(3);
            grid.AddAttribute(4, "lg", 12);
            grid.AddAttribute(5, "ChildContent", (RenderFragment)(item => BuildSelect(
                item,
                "Type",
                $"manure_type_{Index - 1}_select",
                "Choose manure type",
                () => Manure.type,
                Manure.type,
                value => { Manure.type = value; },
                ManureSelect.ManureType)));
            grid.CloseComponent();

            // The widths 2, 2 and 8 add up to 12, so the label, number field and slider share one
            // row at the lg breakpoint, while the selects above take a full row each.
            grid.OpenComponent<MudItem>(6);
            grid.AddAttribute(7, "lg", 2);
            grid.AddAttribute(8, "Class", "d-flex");
            grid.AddAttribute(9, "Style", "align-items: center !important;");
            grid.AddAttribute(10, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<MudText>(11);
                item.AddAttribute(12, "Typo", Typo.subtitle1);
                item.AddAttribute(13, "ChildContent", (RenderFragment)(text => text.AddContent(14, "Percentage")));
                item.CloseComponent();
            }));
            grid.CloseComponent();

            grid.OpenComponent<MudItem>(15);
            grid.AddAttribute(16, "lg", 2);
            grid.AddAttribute(17, "Class", "d-flex");
            grid.AddAttribute(18, "Style", "align-items: center !important;");
            grid.AddAttribute(19, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<MudNumericField<double>>(20);
                item.AddAttribute(21, "zaldetor-id", $"manure_allocation_{Index - 1}_input");
                // Written as double literals so they match the double parameters of
                // MudNumericField<double>; int values would not.
                item.AddAttribute(22, "Min", 0d);
                item.AddAttribute(23, "Max", 100d);
                item.AddAttribute(24, "ReadOnly", !IsEditable);
                item.AddAttribute(25, "Immediate", true);
                item.AddAttribute(26, "Variant", Variant.Text);
                // Points MudBlazor at the model property for validation messages inside an
                // enclosing form.
                item.AddAttribute(27, "For", (Expression<Func<double>>)(() => Manure.allocation));
                item.AddAttribute(28, "Label", "Allocation");
                item.AddAttribute(29, "Value", Manure.allocation);
                // Writes the same field as the slider's handler; the re-render that follows pushes
                // the new value into both controls, keeping them in step.
                item.AddAttribute(30, "ValueChanged", EventCallback.Factory.Create<double>(this, value => { Manure.allocation = value; }));
                item.CloseComponent();
            }));
            grid.CloseComponent();

            grid.OpenComponent<MudItem>(31);
            grid.AddAttribute(32, "lg", 8);
            grid.AddAttribute(33, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<MudSlider<double>>(34);
                item.AddAttribute(35, "zaldetor-id", $"manure_allocation_{Index - 1}_slider");
                // Uses Disabled, where the other inputs use ReadOnly.
                item.AddAttribute(36, "Disabled", !IsEditable);
                item.AddAttribute(37, "Min", 0d);
                item.AddAttribute(38, "Max", 100d);
                item.AddAttribute(39, "Color", Color.Primary);
                item.AddAttribute(40, "Value", Manure.allocation);
                item.AddAttribute(41, "ValueChanged", EventCallback.Factory.Create<double>(this, value => { Manure.allocation = value; }));
                item.AddAttribute(42, "ChildContent", (RenderFragment)(text =>
                {
                    text.AddContent(43, "Value: ");
                    // Formatted with the current culture, so 12.5 may show as "12.5" or "12,5".
                    text.AddContent(44, Manure.allocation.ToString());
                    text.AddContent(45, "%");
                }));
                item.CloseComponent();
            }));
            grid.CloseComponent();
        }

        /// <summary>
        /// Shared by both drop-downs; value is the snapshot shown now, and onValueChanged stores
        /// the user's pick back into Manure.
        /// </summary>
        private void BuildSelect(RenderTreeBuilder builder, string label, string id, string placeholder,
            Expression<Func<string>> valueFor, string value, Action<string> onValueChanged, List<SelectModel> options)
        {
            builder.OpenComponent<MudText>(0);
            builder.AddAttribute(1, "Typo", Typo.subtitle1);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(text => text.AddContent(3, label)));
            builder.CloseComponent();

            builder.OpenComponent<MudSelect<string>>(4);
            builder.AddAttribute(5, "zaldetor-id", id);
            builder.AddAttribute(6, "ReadOnly", !IsEditable);
            builder.AddAttribute(7, "Placeholder", placeholder);
            builder.AddAttribute(8, "For", valueFor);
            builder.AddAttribute(9, "Variant", Variant.Text);
            builder.AddAttribute(10, "AnchorOrigin", Origin.BottomCenter);
            builder.AddAttribute(11, "Value", value);
            // Wrapping the plain Action in an EventCallback tied to this component makes each
            // selection trigger a re-render.
            builder.AddAttribute(12, "ValueChanged", EventCallback.Factory.Create<string>(this, onValueChanged));
            builder.AddAttribute(13, "ChildContent", (RenderFragment)(items =>
            {
                // An empty list renders a select with no choices, and duplicate entries render
                // duplicate items carrying the same value.
                foreach (var option in options)
                {
                    items.OpenComponent<MudSelectItem<string>>(14);
                    // The display text doubles as the stored value, so Manure receives the
                    // option's Content string rather than any separate key.
                    items.AddAttribute(15, "Value", option.Content);
                    items.AddAttribute(16, "ChildContent", (RenderFragment)(text => text.AddContent(17, option.Content)));
                    items.CloseComponent();
                }
            }));
            builder.CloseComponent();
        }
    }
}

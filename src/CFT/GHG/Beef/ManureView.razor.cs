/*
 * Renders one editable card for a single ManureFormModel, and edits that model in place. Two
 * selects write herd_section and type, and a numeric field and a slider both write allocation
 * within 0 to 100. The parent supplies the model, the animal-category options, the display Index
 * and a removal callback. Every ValueChanged handler assigns straight into the shared Manure
 * instance, so the parent's own reference sees each edit without any change event being raised
 * back. When IsEditable is false, the Remove button is left out, the selects and the number field
 * turn read-only and the slider is disabled.
 */
using Zaldetor.Web.UI.Commons.Client.CFT.Misc;
using Zaldetor.Web.UI.Commons.Client.CFT.Models.Misc;
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Model;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Zaldetor.Web.UI.Commons.Client.CFT.GHG.Beef
{
    /// <summary>
    /// Builds its markup by hand in BuildRenderTree instead of from Razor markup, so every element,
    /// attribute and sequence number below is explicit.
    /// </summary>
    public class ManureView : ComponentBase
    {
        /// <summary>
        /// Every input handler writes into this instance. The default keeps rendering working when
        /// the parent omits it, but an explicit null fails on the first property read during
        /// render.
        /// </summary>
        [Parameter]
        public ManureFormModel Manure { get; set; } = new ManureFormModel();
        /// <summary>
        /// Must be set whenever IsEditable is true, because the Remove click calls Invoke on it
        /// directly and a null delegate would throw.
        /// </summary>
        [Parameter]
        public System.Action<ManureFormModel> OnRemoveAction { get; set; }
        /// <summary>
        /// A single flag drives four things: whether the Remove button exists, ReadOnly on both
        /// selects and the number field, and Disabled on the slider.
        /// </summary>
        [Parameter]
        public bool IsEditable { get; set; } = true;
        /// <summary>
        /// Each entry's Content is both the stored herd_section value and the visible label. An
        /// empty list renders a select with no choices.
        /// </summary>
        [Parameter]
        public List<SelectModel> AnimalCategory { get; set; } = new List<SelectModel>();
        /// <summary>
        /// Shown unchanged in the title, but reduced by one in every zaldetor-id. For example,
        /// Index 2 titles the card "Manure Management 2" and yields ids such as
        /// manure_herd_section_1_select.
        /// </summary>
        [Parameter]
        public int Index { get; set; }

        /// <summary>
        /// Hands back the model instance itself, so the parent can locate and drop this exact
        /// entry. Nothing in this component changes.
        /// </summary>
        public void OnRemoveManureManagement()
        {
            OnRemoveAction.Invoke(Manure);
        }

        /// <summary>
        /// Sequence numbers are fixed literals tied to their source position, and Blazor's diff
        /// relies on each one staying attached to the same element on every render. Elements
        /// created inside the option loops therefore repeat their numbers on every iteration.
        /// Giving a number to a different element would corrupt the diff.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudCard>(0);
            builder.AddAttribute(1, "Square", true);
            builder.AddAttribute(2, "Class", "mt-3 custom-cart");
            builder.AddAttribute(3, "Elevation", 0);
            builder.AddAttribute(4, "ChildContent", (RenderFragment)(card =>
            {
                card.OpenComponent<MudCardHeader>(5);
                card.AddAttribute(6, "Class", "custom-cart-header spread-content center-content-vertical");
                card.AddAttribute(7, "ChildContent", (RenderFragment)(header =>
                {
                    header.OpenComponent<MudText>(8);
                    header.AddAttribute(9, "Typo", Typo.h6);
                    header.AddAttribute(10, "ChildContent", (RenderFragment)(title =>
                    {
                        title.AddContent(11, "Manure Management ");
                        title.AddContent(12, Index);
                    }));
                    header.CloseComponent();

                    // The button and its attributes use their own numbers, 13 to 19, so flipping
                    // IsEditable inserts or removes only this block and leaves the title
                    // untouched.
                    if (IsEditable)
                    {
                        header.OpenComponent<MudButton>(13);
                        header.AddAttribute(14, "Class", "c-white");
                        header.AddAttribute(15, "Variant", Variant.Text);
                        // Created with this as receiver, so the component re-renders after the
                        // click handler returns.
                        header.AddAttribute(16, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnRemoveManureManagement));
                        // StartIcon takes inline SVG path markup rather than an icon name.
                        header.AddAttribute(17, "StartIcon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 6.41L17.59 5 12 10.59 6.41 5 5 6.41 10.59 12 5 17.59 6.41 19 12 13.41 17.59 19 19 17.59 13.41 12z\"/>");
                        header.AddAttribute(18, "ChildContent", (RenderFragment)(text => text.AddContent(19, "Remove")));
                        header.CloseComponent();
                    }
                }));
                card.CloseComponent();

                card.OpenComponent<MudCardContent>(21);
                card.AddAttribute(22, "ChildContent", (RenderFragment)(content =>
                {
                    content.OpenComponent<MudGrid>(23);
                    content.AddAttribute(24, "Class", "pa-3");
                    content.AddAttribute(25, "ChildContent", (RenderFragment)(grid =>
                    {
                        grid.OpenComponent<MudItem>(26);
                        grid.AddAttribute(27, "lg", 12);
                        grid.AddAttribute(28, "ChildContent", (RenderFragment)(item =>
                        {
                            item.OpenComponent<MudText>(29);
                            item.AddAttribute(30, "Typo", Typo.subtitle1);
                            item.AddAttribute(31, "ChildContent", (RenderFragment)(text => text.AddContent(32, "Animal category")));
                            item.CloseComponent();

                            item.OpenComponent<MudSelect<string>>(34);
                            // Not a MudSelect parameter. MudBlazor captures unmatched attributes
                            // like this one and passes them onto the rendered element.
                            item.AddAttribute(35, "zaldetor-id", $"manure_herd_section_{Index - 1}_select");
                            item.AddAttribute(36, "ReadOnly", !IsEditable);
                            item.AddAttribute(37, "Placeholder", "Choose animal category");
                            // Tells MudBlazor which model field this input represents, so
                            // validation from an enclosing form can attach its messages here.
                            item.AddAttribute(38, "For", (Expression<Func<string>>)(() => Manure.herd_section));
                            item.AddAttribute(39, "Variant", Variant.Text);
                            item.AddAttribute(40, "AnchorOrigin", Origin.BottomCenter);
                            item.AddAttribute(41, "Value", Manure.herd_section);
                            // Value plus ValueChanged is hand-written two-way binding. The
                            // assignment updates the shared model, and the receiver-triggered
                            // re-render then feeds the new Value back in.
                            item.AddAttribute(42, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Manure.herd_section = value));
                            item.AddAttribute(43, "ChildContent", (RenderFragment)(options =>
                            {
                                // Emits one option per category in list order. The closure
                                // captures the loop variable, which is safe because C# foreach
                                // gives each iteration a fresh variable.
                                foreach (var category in AnimalCategory)
                                {
                                    options.OpenComponent<MudSelectItem<string>>(44);
                                    options.AddAttribute(45, "Value", category.Content);
                                    options.AddAttribute(46, "ChildContent", (RenderFragment)(text => text.AddContent(47, category.Content)));
                                    options.CloseComponent();
                                }
                            }));
                            item.CloseComponent();
                        }));
                        grid.CloseComponent();

                        grid.OpenComponent<MudItem>(49);
                        grid.AddAttribute(50, "lg", 12);
                        grid.AddAttribute(51, "ChildContent", (RenderFragment)(item =>
                        {
                            item.OpenComponent<MudText>(52);
                            item.AddAttribute(53, "Typo", Typo.subtitle1);
                            item.AddAttribute(54, "ChildContent", (RenderFragment)(text => text.AddContent(55, "Type")));
                            item.CloseComponent();

                            item.OpenComponent<MudSelect<string>>(57);
                            item.AddAttribute(58, "zaldetor-id", $"manure_type_{Index - 1}_select");
                            item.AddAttribute(59, "ReadOnly", !IsEditable);
                            item.AddAttribute(60, "Placeholder", "Choose manure type");
                            item.AddAttribute(61, "For", (Expression<Func<string>>)(() => Manure.type));
                            item.AddAttribute(62, "Variant", Variant.Text);
                            item.AddAttribute(63, "AnchorOrigin", Origin.BottomCenter);
                            item.AddAttribute(64, "Value", Manure.type);
                            item.AddAttribute(65, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Manure.type = value));
                            item.AddAttribute(66, "ChildContent", (RenderFragment)(options =>
                            {
                                // These options come from ManureSelect.ManureType rather than from
                                // a parameter, so every card shows the same list and the parent
                                // cannot change it.
                                foreach (var manureType in ManureSelect.ManureType)
                                {
                                    options.OpenComponent<MudSelectItem<string>>(67);
                                    options.AddAttribute(68, "Value", manureType.Content);
                                    options.AddAttribute(69, "ChildContent", (RenderFragment)(text => text.AddContent(70, manureType.Content)));
                                    options.CloseComponent();
                                }
                            }));
                            item.CloseComponent();
                        }));
                        grid.CloseComponent();

                        // At lg width the label (2), number field (2) and slider (8) columns fill
                        // one 12-column row. The two selects above each take a full row.
                        grid.OpenComponent<MudItem>(72);
                        grid.AddAttribute(73, "lg", 2);
                        grid.AddAttribute(74, "Class", "d-flex");
                        grid.AddAttribute(75, "Style", "align-items: center !important;");
                        grid.AddAttribute(76, "ChildContent", (RenderFragment)(item =>
                        {
                            item.OpenComponent<MudText>(77);
                            item.AddAttribute(78, "Typo", Typo.subtitle1);
                            item.AddAttribute(79, "ChildContent", (RenderFragment)(text => text.AddContent(80, "Percentage")));
                            item.CloseComponent();
                        }));
                        grid.CloseComponent();

                        grid.OpenComponent<MudItem>(82);
                        grid.AddAttribute(83, "lg", 2);
                        grid.AddAttribute(84, "Class", "d-flex");
                        grid.AddAttribute(85, "Style", "align-items: center !important;");
                        grid.AddAttribute(86, "ChildContent", (RenderFragment)(item =>
                        {
                            // Both this field and the slider below read and write
                            // Manure.allocation, so a change in one appears in the other on the
                            // next render. Min and Max keep the typed value within 0 to 100.
                            item.OpenComponent<MudNumericField<double>>(87);
                            item.AddAttribute(88, "zaldetor-id", $"manure_allocation_{Index - 1}_input");
                            item.AddAttribute(89, "Min", 0d);
                            item.AddAttribute(90, "Max", 100d);
                            item.AddAttribute(91, "ReadOnly", !IsEditable);
                            // Spin buttons are hidden, so the value changes only by typing here or
                            // by dragging the slider.
                            item.AddAttribute(92, "HideSpinButtons", true);
                            item.AddAttribute(93, "Variant", Variant.Text);
                            item.AddAttribute(94, "For", (Expression<Func<double>>)(() => Manure.allocation));
                            item.AddAttribute(95, "Label", "Allocation");
                            item.AddAttribute(96, "Value", Manure.allocation);
                            item.AddAttribute(97, "ValueChanged", EventCallback.Factory.Create<double>(this, value => Manure.allocation = value));
                            item.CloseComponent();
                        }));
                        grid.CloseComponent();

                        grid.OpenComponent<MudItem>(99);
                        grid.AddAttribute(100, "lg", 8);
                        grid.AddAttribute(101, "ChildContent", (RenderFragment)(item =>
                        {
                            item.OpenComponent<MudSlider<double>>(102);
                            item.AddAttribute(103, "zaldetor-id", $"manure_allocation_{Index - 1}_slider");
                            // Uses Disabled where the other inputs use ReadOnly, so a non-editable
                            // card greys the slider out and blocks dragging entirely.
                            item.AddAttribute(104, "Disabled", !IsEditable);
                            item.AddAttribute(105, "Min", 0d);
                            item.AddAttribute(106, "Max", 100d);
                            item.AddAttribute(107, "Color", Color.Primary);
                            item.AddAttribute(108, "Value", Manure.allocation);
                            // Has the same write-back as the number field, so either control is
                            // enough to set the allocation.
                            item.AddAttribute(109, "ValueChanged", EventCallback.Factory.Create<double>(this, value => Manure.allocation = value));
                            item.AddAttribute(110, "ChildContent", (RenderFragment)(text =>
                            {
                                text.AddContent(111, "Value: ");
                                // Formats with the current culture and no rounding. An allocation
                                // of 37.5 shows "Value: 37.5%" in an invariant-style culture, or
                                // "Value: 37,5%" where the comma is the decimal separator.
                                text.AddContent(112, Manure.allocation.ToString());
                                text.AddContent(113, "%");
                            }));
                            item.CloseComponent();
                        }));
                        grid.CloseComponent();
                    }));
                    content.CloseComponent();
                }));
                card.CloseComponent();
            }));
            builder.CloseComponent();
        }
    }
}

/*
 * Renders one editable card for a single manure-management entry: its type, its percentage
 * allocation and a days-per-year figure. The parent passes a ManureFormModel, and the component
 * writes the chosen type and allocation straight back into that same object. The days figure is
 * held only in a field of this component. On first initialization the Label parameter is copied
 * into the model's herd_section. A Remove button hands the model back to the parent through
 * OnRemoveAction, so the parent decides what removal means.
 */
using System;
using System.Linq.Expressions;
using Zaldetor.Web.UI.Commons.Client.CFT.Misc;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace Zaldetor.Web.UI.Commons.Client.CFT.GHG.Livestock
{
    /// <summary>
    /// Builds its markup by hand in BuildRenderTree instead of from a template. The integer passed
    /// with each Open/Add call is the sequence number Blazor uses to match nodes between renders,
    /// so each number must stay fixed and unique at its position.
    /// </summary>
    public class ManureManagementView : ComponentBase
    {
        /// <summary>
        /// Called with the current Manure when the user clicks Remove; the parent is expected to
        /// drop the entry from its own list.
        /// </summary>
        [Parameter]
        public required Action<Models.Misc.ManureFormModel> OnRemoveAction { get; set; }

        /// <summary>
        /// Defaults to a fresh model, so the bindings below never see null when the parent passes
        /// nothing.
        /// </summary>
        [Parameter]
        public Models.Misc.ManureFormModel Manure { get; set; } = new Models.Misc.ManureFormModel();

        /// <summary>
        /// When false, the select and numeric field become read-only, the slider is disabled and
        /// the Remove button is not rendered at all.
        /// </summary>
        [Parameter]
        public bool IsEditable { get; set; } = true;

        [Parameter]
        public string Label { get; set; } = string.Empty;

        /// <summary>
        /// Shown only in the card title; it does not select anything in the model.
        /// </summary>
        [Parameter]
        public int Index { get; set; }

        /// <summary>
        /// Runs once, when the component is first initialized, so a Label that changes later is not
        /// copied into herd_section again.
        /// </summary>
        protected override void OnInitialized()
        {
            // Overwrites any herd_section the model already carried with this card's Label.
            Manure.herd_section = Label;
        }

        public void OnRemoveManureManagement()
        {
            OnRemoveAction.Invoke(Manure);
        }     
        /// <summary>
        /// Lives on the component, not on Manure, so its value resets to 0 whenever this component
        /// instance is recreated.
        /// </summary>
        double days_per_year = 0;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudCard>(0);
            builder.AddAttribute(1, "Square", true);
            builder.AddAttribute(2, "Class", "mt-3 custom-cart");
            builder.AddAttribute(3, "Elevation", 0);
            // The card has two children, a header with the title and Remove button and a content
            // area with a three-row grid.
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
                        // The Index value follows the fixed text, e.g. Index 2 gives "Manure
                        // Management 2".
                        title.AddContent(12, Index);
                    }));
                    header.CloseComponent();

                    // Leaving the button out of the tree, rather than disabling it, means a
                    // read-only card offers no removal path.
                    if (IsEditable)
                    {
                        header.OpenComponent<MudButton>(13);
                        header.AddAttribute(14, "Class", "c-white");
                        header.AddAttribute(15, "Variant", Variant.Text);
                        // Passing this as receiver makes Blazor re-render this component after the
                        // click runs.
                        header.AddAttribute(16, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnRemoveManureManagement));
                        header.AddAttribute(17, "StartIcon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 6.41L17.59 5 12 10.59 6.41 5 5 6.41 10.59 12 5 17.59 6.41 19 12 13.41 17.59 19 19 17.59 13.41 12z\"/>");
                        header.AddAttribute(18, "ChildContent", (RenderFragment)(buttonText =>
                        {
                            buttonText.AddContent(19, "Remove");
                        }));
                        header.CloseComponent();
                    }
                }));
                card.CloseComponent();
                card.AddMarkupContent(20, "\r\n    ");

                card.OpenComponent<MudCardContent>(21);
                card.AddAttribute(22, "ChildContent", (RenderFragment)(content =>
                {
                    content.OpenComponent<MudGrid>(23);
                    content.AddAttribute(24, "Class", "pa-3");
                    content.AddAttribute(25, "ChildContent", (RenderFragment)(grid =>
                    {
                        grid.OpenComponent<MudItem>(26);
                        grid.AddAttribute(27, "lg", 12);
                        grid.AddAttribute(28, "ChildContent", (RenderFragment)(typeItem =>
                        {
                            typeItem.OpenComponent<MudText>(29);
                            typeItem.AddAttribute(30, "Typo", Typo.subtitle1);
                            typeItem.AddAttribute(31, "ChildContent", (RenderFragment)(typeLabel =>
                            {
                                typeLabel.AddContent(32, "Type");
                            }));
                            typeItem.CloseComponent();
                            typeItem.AddMarkupContent(33, "\r\n                ");

                            // The select binds through Text/TextChanged, so the stored value is
                            // the plain string of the chosen option.
                            typeItem.OpenComponent<MudSelect<string>>(34);
                            typeItem.AddAttribute(35, "ReadOnly", !IsEditable);
                            typeItem.AddAttribute(36, "Variant", Variant.Text);
                            // For points validation messages at Manure.type.
                            typeItem.AddAttribute(37, "For", (Expression<Func<string>>)(() => Manure.type));
                            typeItem.AddAttribute(38, "Placeholder", "Choose component");
                            typeItem.AddAttribute(39, "AnchorOrigin", Origin.BottomCenter);
                            typeItem.AddAttribute(40, "Text", Manure.type);
                            typeItem.AddAttribute(41, "TextChanged", EventCallback.Factory.Create<string>(this, (string value) =>
                            {
                                // Writes into the parent's model object directly; the parent sees
                                // the change without any callback of its own.
                                Manure.type = value;
                            }));
                            typeItem.AddAttribute(42, "ChildContent", (RenderFragment)(options =>
                            {
                                // Each option uses item.Content as both its value and its visible
                                // text, so the stored type is exactly the label the user saw. The
                                // loop reuses sequence 43 for every option, and Blazor matches the
                                // options by position.
                                foreach (var item in ManureSelect.ManureType)
                                {
                                    options.OpenComponent<MudSelectItem<string>>(43);
                                    options.AddAttribute(44, "Value", item.Content);
                                    options.AddAttribute(45, "ChildContent", (RenderFragment)(optionText =>
                                    {
                                        optionText.AddContent(46, item.Content);
                                    }));
                                    options.CloseComponent();
                                }
                            }));
                            typeItem.CloseComponent();
                        }));
                        grid.CloseComponent();
                        grid.AddMarkupContent(47, "\r\n\r\n            ");

                        grid.OpenComponent<MudItem>(48);
                        grid.AddAttribute(49, "lg", 12);
                        grid.AddAttribute(50, "ChildContent", (RenderFragment)(percentageItem =>
                        {
                            percentageItem.OpenComponent<MudText>(51);
                            percentageItem.AddAttribute(52, "Typo", Typo.subtitle1);
                            percentageItem.AddAttribute(53, "ChildContent", (RenderFragment)(percentageLabel =>
                            {
                                percentageLabel.AddContent(54, "Percentage");
                            }));
                            percentageItem.CloseComponent();
                            percentageItem.AddMarkupContent(55, "\r\n                ");

                            percentageItem.OpenComponent<MudSlider<double>>(56);
                            // Disabled is used here because the slider has no read-only mode in
                            // this markup, unlike the text inputs.
                            percentageItem.AddAttribute(57, "Disabled", !IsEditable);
                            // Bounds the allocation to the 0 to 100 range, so it is read as a
                            // percentage and not a 0 to 1 fraction.
                            percentageItem.AddAttribute(58, "Min", 0d);
                            percentageItem.AddAttribute(59, "Max", 100d);
                            percentageItem.AddAttribute(60, "Color", Color.Primary);
                            percentageItem.AddAttribute(61, "Value", Manure.allocation);
                            percentageItem.AddAttribute(62, "ValueChanged", EventCallback.Factory.Create<double>(this, (double value) =>
                            {
                                // After this update the component re-renders, so the caption below
                                // shows the new value.
                                Manure.allocation = value;
                            }));
                            percentageItem.AddAttribute(63, "ChildContent", (RenderFragment)(sliderText =>
                            {
                                sliderText.AddContent(64, "Value: ");
                                // Uses default ToString, so the separator follows the current
                                // culture; e.g. 37.5 shows "Value: 37.5%" under an English
                                // culture.
                                sliderText.AddContent(65, Manure.allocation.ToString());
                                sliderText.AddContent(66, "%");
                            }));
                            percentageItem.CloseComponent();
                        }));
                        grid.CloseComponent();
                        grid.AddMarkupContent(67, "\r\n\r\n            ");

                        grid.OpenComponent<MudItem>(68);
                        grid.AddAttribute(69, "lg", 12);
                        grid.AddAttribute(70, "ChildContent", (RenderFragment)(daysItem =>
                        {
                            daysItem.OpenComponent<MudText>(71);
                            daysItem.AddAttribute(72, "Typo", Typo.subtitle1);
                            daysItem.AddAttribute(73, "ChildContent", (RenderFragment)(daysLabel =>
                            {
                                daysLabel.AddContent(74, "Days per year");
                            }));
                            daysItem.CloseComponent();
                            daysItem.AddMarkupContent(75, "\r\n                ");

                            daysItem.OpenComponent<MudNumericField<double>>(76);
                            // For points at the component field, not at the model, so any
                            // validation ties to days_per_year.
                            daysItem.AddAttribute(77, "For", (Expression<Func<double>>)(() => days_per_year));
                            daysItem.AddAttribute(78, "ReadOnly", !IsEditable);
                            // With the spin buttons hidden, the value changes only by typing.
                            daysItem.AddAttribute(79, "HideSpinButtons", true);
                            daysItem.AddAttribute(80, "Placeholder", "Enter days");
                            daysItem.AddAttribute(81, "Variant", Variant.Text);
                            daysItem.AddAttribute(82, "Value", days_per_year);
                            daysItem.AddAttribute(83, "ValueChanged", EventCallback.Factory.Create<double>(this, (double value) =>
                            {
                                // Stores the typed number on the component only; nothing here
                                // copies it into Manure or back to the parent.
                                days_per_year = value;
                            }));
                            daysItem.CloseComponent();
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

/*
 * Renders one card for a single tree biomass entry as a hand-written Blazor render tree. The
 * header shows the entry's Index and, when editing is allowed, a Remove button; below it is a grid
 * of captions, numeric fields and selects. Each field reads its value from the TreeBiomass
 * parameter and writes changes back into it through a setter lambda, so the object the caller
 * passed holds the edits. The helper methods take a base sequence number and add fixed offsets, so
 * each caller spaces its bases apart to keep sequence numbers ascending within a fragment.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Zaldetor.Model.CFT.Misc;
using Zaldetor.Web.UI.Commons.Client.CFT.Misc;
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Model;
using System.Collections.Generic;
using System;
using MudBlazor;

namespace Zaldetor.Web.UI.Commons.Client.CFT.GHG.Shared
{
    public class TreeBiomassView : ComponentBase
    {
        /// <summary>
        /// SVG path markup handed to the button's StartIcon, which MudBlazor draws as the icon.
        /// </summary>
        private const string CloseIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 6.41L17.59 5 12 10.59 6.41 5 5 6.41 10.59 12 5 17.59 6.41 19 12 13.41 17.59 19 19 17.59 13.41 12z\"/>";

        [Parameter]
        public TreeBiomass TreeBiomass { get; set; } = new();

        [Parameter]
        public required Action<TreeBiomass> OnRemoveAction { get; set; }

        [Parameter]
        public int Index { get; set; }

        [Parameter]
        public bool IsEditable { get; set; } = true;

        public void OnRemoveTreeSpecies()
        {
            OnRemoveAction.Invoke(TreeBiomass);
        }

        /// <summary>
        /// Sequence numbers here and in nested fragments are hard-coded constants rather than
        /// computed, which lets Blazor's diff match frames between renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudCard>(0);
            builder.AddAttribute(1, "Square", true);
            builder.AddAttribute(2, "Class", "mt-3 custom-cart");
            builder.AddAttribute(3, "Elevation", 0);
            // The header and content use sequences 5–7 and 20–21; the gap leaves room without
            // renumbering.
            builder.AddAttribute(4, "ChildContent", (RenderFragment)(card =>
            {
                card.OpenComponent<MudCardHeader>(5);
                card.AddAttribute(6, "Class", "custom-cart-header spread-content center-content-vertical");
                card.AddAttribute(7, "ChildContent", (RenderFragment)RenderHeader);
                card.CloseComponent();

                card.OpenComponent<MudCardContent>(20);
                card.AddAttribute(21, "ChildContent", (RenderFragment)RenderContent);
                card.CloseComponent();
            }));
            builder.CloseComponent();
        }

        private void RenderHeader(RenderTreeBuilder header)
        {
            header.OpenComponent<MudText>(0);
            header.AddAttribute(1, "Typo", Typo.h6);
            // The inner fragment has its own sequence space, so 3 does not clash with the outer
            // numbering.
            header.AddAttribute(2, "ChildContent", (RenderFragment)(text => text.AddContent(3, Index)));
            header.CloseComponent();

            if (IsEditable)
            {
                header.OpenComponent<MudButton>(4);
                header.AddAttribute(5, "Class", "c-white");
                header.AddAttribute(6, "Variant", Variant.Text);
                // Creating the callback with this as receiver makes the component re-render after
                // OnRemoveTreeSpecies runs.
                header.AddAttribute(7, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnRemoveTreeSpecies));
                header.AddAttribute(8, "StartIcon", CloseIcon);
                header.AddAttribute(9, "ChildContent", (RenderFragment)(text => text.AddContent(10, "Remove")));
                header.CloseComponent();
            }
        }

        /// <summary>
        /// Each measurement gets a full-width caption row followed by two half-width cells, one for
        /// the value and one for its unit, which sit side by side on large screens.
        /// </summary>
        private void RenderContent(RenderTreeBuilder content)
        {
            content.OpenComponent<MudGrid>(0);
            content.AddAttribute(1, "Class", "pa-3");
            content.AddAttribute(2, "ChildContent", (RenderFragment)(items =>
            {
                // Item bases step by 10 because AddItem uses offsets 0 to 3; for example, the item
                // at 20 occupies 20–23 and the next starts at 30.
                AddItem(items, 0, 12, null, item =>
                {
                    // Inside the item's own fragment the caption takes 0–3, so the select starts
                    // at 10 and uses 10–17 without overlap.
                    AddCaption(item, 0, "Choose tree species");
                    AddSelect(item, 10, "Choose tree species", TreeBiomass.tree_type,
                        value => TreeBiomass.tree_type = value,
                        CarbonSelect.TreeBiomassTreeType, option => option.Content);
                });

                AddItem(items, 10, 12, "pb-0", item => AddCaption(item, 0, "Density last year"));
                AddItem(items, 20, 6, "pt-0", item => AddValueField(item, 0, "Enter density last year value",
                    TreeBiomass.density_last_year.Value, value => TreeBiomass.density_last_year.Value = value));
                // Density and tree-delta units store the option's Content, while both size units
                // store its Code, even though all options display Content.
                AddItem(items, 30, 6, "pt-0", item => AddSelect(item, 0, "Choose density last year unit",
                    TreeBiomass.density_last_year.Unit, value => TreeBiomass.density_last_year.Unit = value,
                    CarbonSelect.TreeBiomassDensityLastYearUnit, option => option.Content));

                AddItem(items, 40, 12, "pb-0", item => AddCaption(item, 0, "Size last year"));
                AddItem(items, 50, 6, "pt-0", item => AddValueField(item, 0, "Enter size last year value",
                    TreeBiomass.size_last_year.Value, value => TreeBiomass.size_last_year.Value = value));
                AddItem(items, 60, 6, "pt-0", item => AddSelect(item, 0, "Choose size last year unit",
                    TreeBiomass.size_last_year.Unit, value => TreeBiomass.size_last_year.Unit = value,
                    CarbonSelect.TreeBiomassSizeLastYearUnit, option => option.Code));

                AddItem(items, 70, 12, "pb-0", item => AddCaption(item, 0, "Size this year"));
                AddItem(items, 80, 6, "pt-0", item => AddValueField(item, 0, "Enter size this year value",
                    TreeBiomass.size_this_year.Value, value => TreeBiomass.size_this_year.Value = value));
                AddItem(items, 90, 6, "pt-0", item => AddSelect(item, 0, "Choose size this year unit",
                    TreeBiomass.size_this_year.Unit, value => TreeBiomass.size_this_year.Unit = value,
                    CarbonSelect.TreeBiomassSizeThisYearUnit, option => option.Code));

                AddItem(items, 100, 12, "pb-0", item => AddCaption(item, 0, "Trees planted/lost"));
                AddItem(items, 110, 6, "pt-0", item => AddValueField(item, 0, "Enter num trees delta value ",
                    TreeBiomass.num_trees_delta.Value, value => TreeBiomass.num_trees_delta.Value = value));
                AddItem(items, 120, 6, "pt-0", item => AddSelect(item, 0, "Choose num trees delta unit",
                    TreeBiomass.num_trees_delta.Unit, value => TreeBiomass.num_trees_delta.Unit = value,
                    CarbonSelect.TreeBiomassNumTreesDeltaUnit, option => option.Content));
            }));
            content.CloseComponent();
        }

        /// <summary>
        /// Gives the cell a width of lg grid columns out of 12, with optional CSS and the supplied
        /// child content.
        /// </summary>
        private static void AddItem(RenderTreeBuilder builder, int sequence, int lg, string? cssClass, RenderFragment childContent)
        {
            builder.OpenComponent<MudItem>(sequence);
            builder.AddAttribute(sequence + 1, "lg", lg);
            // Skipping sequence+2 when there is no class is allowed because sequence numbers only
            // need to increase.
            if (cssClass != null)
            {
                builder.AddAttribute(sequence + 2, "Class", cssClass);
            }
            builder.AddAttribute(sequence + 3, "ChildContent", childContent);
            builder.CloseComponent();
        }

        private static void AddCaption(RenderTreeBuilder builder, int sequence, string caption)
        {
            builder.OpenComponent<MudText>(sequence);
            builder.AddAttribute(sequence + 1, "Typo", Typo.subtitle1);
            // The text fragment is its own render frame list, so reusing sequence+3 there stays
            // unique inside it.
            builder.AddAttribute(sequence + 2, "ChildContent", (RenderFragment)(text => text.AddContent(sequence + 3, caption)));
            builder.CloseComponent();
        }

        /// <summary>
        /// The field is bound only through Value and ValueChanged, so a typed number reaches the
        /// model solely through setValue.
        /// </summary>
        private void AddValueField(RenderTreeBuilder builder, int sequence, string placeholder, double value, Action<double> setValue)
        {
            builder.OpenComponent<MudNumericField<double>>(sequence);
            builder.AddAttribute(sequence + 1, "ReadOnly", !IsEditable);
            builder.AddAttribute(sequence + 2, "HideSpinButtons", true);
            builder.AddAttribute(sequence + 3, "Placeholder", placeholder);
            builder.AddAttribute(sequence + 4, "Variant", Variant.Text);
            builder.AddAttribute(sequence + 5, "Value", value);
            // Invoking setValue through an EventCallback on this component triggers a re-render,
            // so the new value is displayed again from TreeBiomass.
            builder.AddAttribute(sequence + 6, "ValueChanged", EventCallback.Factory.Create<double>(this, setValue));
            builder.CloseComponent();
        }

        /// <summary>
        /// valueOf picks what each option writes into the model, letting one helper serve selects
        /// that store either Code or Content.
        /// </summary>
        private void AddSelect(RenderTreeBuilder builder, int sequence, string placeholder, string value, Action<string> setValue,
            IEnumerable<SelectModel> choices, Func<SelectModel, string> valueOf)
        {
            builder.OpenComponent<MudSelect<string>>(sequence);
            builder.AddAttribute(sequence + 1, "ReadOnly", !IsEditable);
            builder.AddAttribute(sequence + 2, "Placeholder", placeholder);
            builder.AddAttribute(sequence + 3, "Variant", Variant.Text);
            builder.AddAttribute(sequence + 4, "AnchorOrigin", Origin.BottomCenter);
            builder.AddAttribute(sequence + 5, "Value", value);
            builder.AddAttribute(sequence + 6, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
            builder.AddAttribute(sequence + 7, "ChildContent", (RenderFragment)(options =>
            {
                // choices is enumerated again on every render of the options fragment, and each
                // item reuses sequence 0–3 because the loop body's frames repeat at the same
                // position.
                foreach (var choice in choices)
                {
                    options.OpenComponent<MudSelectItem<string>>(0);
                    // The stored value is valueOf(choice), while the visible label is always
                    // choice.Content, so a size-unit option shows its Content but sets the model
                    // to its Code.
                    options.AddAttribute(1, "Value", valueOf(choice));
                    options.AddAttribute(2, "ChildContent", (RenderFragment)(text => text.AddContent(3, choice.Content)));
                    options.CloseComponent();
                }
            }));
            builder.CloseComponent();
        }
    }
}

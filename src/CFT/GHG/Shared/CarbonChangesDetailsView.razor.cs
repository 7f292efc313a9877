/*
 * Renders the carbon changes section of a form: a checkbox and, once it is ticked, an editable
 * list of prior carbon changes held in the LandManagements parameter. BuildRenderTree builds a
 * MudGrid with two headers drawn by RenderSectionHeader, the checkbox, and, while IsConvertedLand
 * is true, one CarbonPriorChange per entry in carbon_changes plus an add button when editing is
 * allowed. OnInitialized sets the checkbox from whether that list has entries and fills
 * YearOfChange, which every child receives. The add and remove handlers change the parameter's
 * list in place and call StateHasChanged so the grid is rebuilt.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zaldetor.CosmosDB.Extensions;
using Zaldetor.Model.CFT.Misc;
using Zaldetor.Model.Projects.PDRP;
using Zaldetor.Web.UI.Commons.Client.CFT.Misc;
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Model;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace Zaldetor.Web.UI.Commons.Client.CFT.GHG.Shared
{
    public class CarbonChangesDetailsView : CommonDialogComponent
    {
        [Parameter]
        public ProjectDesignReviewPlan ProjectDesignReviewPlan { get; set; } = new ProjectDesignReviewPlan();

        [Parameter]
        public List<TreeBiomass> TreeBiomass { get; set; } = new List<TreeBiomass>();

        [Parameter]
        public bool IsEditable { get; set; } = true;

        [Parameter]
        public LandManagement LandManagements { get; set; } = new LandManagement();

        [Parameter]
        public GHGEnums GHGType { get; set; }

        /// <summary>
        /// Filled once in OnInitialized, and the same list instance is handed to every
        /// CarbonPriorChange child.
        /// </summary>
        List<SelectModel> YearOfChange = new();
        /// <summary>
        /// Checkbox state that gates the list of changes; unticking only hides the entries and
        /// leaves carbon_changes as it is.
        /// </summary>
        bool IsConvertedLand;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudGrid>(0);
            builder.AddAttribute(1, "Class", "mt-8");
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(grid =>
            {
                // Each region gives a RenderSectionHeader call its own sequence-number space,
                // because the helper reuses numbers 0 to 20 on every call.
                grid.OpenRegion(3);
                RenderSectionHeader(grid,
                    "<strong>6. Carbon changes & sequestration </strong>",
                    "This page deals with carbon stored by or released from your soil and above ground biomass due to recent changes in management practices. These include land-use change, tillage changes or changing cover crop practices. They can affect net carbon capture or release, impacting emissions. They can also drive cumulative carbon stock. (The effects can be seen in the results section under 'carbon stock changes')",
                    "Section 6.1 calculates the in crop carbon changes and section 6.2 calculates the out-of-crop carbon changes");
                grid.CloseRegion();

                grid.OpenRegion(4);
                RenderSectionHeader(grid,
                    "<strong>6.1 In Crop carbon changes</strong>",
                    "In Crop carbon changes",
                    "Tick the relevant boxes below if you have made changes to land use, tillage, or carbon inputs in your assessment area during the last 20 years.");
                grid.CloseRegion();

                grid.OpenComponent<MudItem>(5);
                grid.AddAttribute(6, "lg", 12);
                grid.AddAttribute(7, "ChildContent", (RenderFragment)(item =>
                {
                    item.OpenComponent<MudCheckBox<bool>>(8);
                    item.AddAttribute(9, "Value", IsConvertedLand);
                    item.AddAttribute(10, "Disabled", !IsEditable);
                    // The handler ignores the value it receives and flips the flag instead.
                    item.AddAttribute(11, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => ShowConvertedLand(value)));
                    item.AddAttribute(12, "Color", Color.Primary);
                    item.AddAttribute(13, "ChildContent", (RenderFragment)(label =>
                        label.AddMarkupContent(14, "Has any part of the field management practice changed between tillage, land use or inputs in the last 3 years?")));
                    item.CloseComponent();
                }));
                grid.CloseComponent();

                if (IsConvertedLand)
                {
                    for (int i = 0; i < LandManagements.carbon_changes.Count; i++)
                    {
                        // Copies the loop counter so each lambda captures this iteration's value;
                        // capturing i would read Count when the fragment runs and index past the
                        // end.
                        int index = i;
                        // The same sequence numbers are emitted on every pass and no key is set,
                        // so the renderer matches children to entries by position.
                        grid.OpenComponent<MudItem>(15);
                        grid.AddAttribute(16, "lg", 12);
                        grid.AddAttribute(17, "ChildContent", (RenderFragment)(item =>
                        {
                            item.OpenComponent<CarbonPriorChange>(18);
                            item.AddAttribute(19, "YearOfChange", YearOfChange);
                            item.AddAttribute(20, "IsEditable", IsEditable);
                            item.AddAttribute(21, "CarbonChange", LandManagements.carbon_changes[index]);
                            // One-based, so the first entry is given 1.
                            item.AddAttribute(22, "Index", index + 1);
                            // The child passes back its CarbonChanges object, which OnRemoveCarbon
                            // removes from the shared list.
                            item.AddAttribute(23, "OnRemoveAction", new Action<Zaldetor.Model.CFT.Misc.CarbonChanges>(OnRemoveCarbon));
                            item.CloseComponent();
                        }));
                        grid.CloseComponent();
                    }

                    // The add button appears only in editable mode, so a read-only view can show
                    // entries but never grow the list.
                    if (IsEditable)
                    {
                        grid.OpenComponent<MudItem>(24);
                        grid.AddAttribute(25, "lg", 12);
                        grid.AddAttribute(26, "ChildContent", (RenderFragment)(item =>
                        {
                            item.OpenComponent<MudButton>(27);
                            item.AddAttribute(28, "StartIcon", Icons.Material.Filled.Add);
                            item.AddAttribute(29, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnAddCarbonChange()));
                            item.AddAttribute(30, "Variant", Variant.Outlined);
                            item.AddAttribute(31, "Color", Color.Primary);
                            item.AddAttribute(32, "ChildContent", (RenderFragment)(text => text.AddContent(33, "Add a prior change")));
                            item.CloseComponent();
                        }));
                        grid.CloseComponent();
                    }
                }
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Draws a full-width header item: a title row with an info link that passes helpText to
        /// the inherited OpenDialog, followed by the description line.
        /// </summary>
        private void RenderSectionHeader(RenderTreeBuilder builder, string titleMarkup, string helpText, string description)
        {
            builder.OpenComponent<MudItem>(0);
            builder.AddAttribute(1, "lg", 12);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenElement(3, "div");
                item.AddAttribute(4, "class", "d-flex align-items-center");

                item.OpenComponent<MudText>(5);
                item.AddAttribute(6, "Typo", Typo.h6);
                // titleMarkup is inserted as raw markup, so tags such as strong render; the
                // description below goes through AddContent and is shown as text.
                item.AddAttribute(7, "ChildContent", (RenderFragment)(title => title.AddMarkupContent(8, titleMarkup)));
                item.CloseComponent();

                item.OpenComponent<MudLink>(9);
                item.AddAttribute(10, "Class", "ml-2");
                item.AddAttribute(11, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OpenDialog(helpText)));
                item.AddAttribute(12, "Underline", Underline.Always);
                item.AddAttribute(13, "ChildContent", (RenderFragment)(link =>
                {
                    link.OpenComponent<MudIcon>(14);
                    link.AddAttribute(15, "Icon", Icons.Material.Outlined.Info);
                    link.AddAttribute(16, "Color", Color.Primary);
                    link.CloseComponent();
                }));
                item.CloseComponent();

                item.CloseElement();

                item.OpenComponent<MudText>(17);
                item.AddAttribute(18, "Typo", Typo.subtitle1);
                item.AddAttribute(19, "ChildContent", (RenderFragment)(text => text.AddContent(20, description)));
                item.CloseComponent();
            }));
            builder.CloseComponent();
        }

        protected override void OnInitialized()
        {
            // The checkbox starts ticked only when saved changes already exist.
            IsConvertedLand = LandManagements.carbon_changes.Count() > 0;
            // The year list is anchored to the crediting period start, not to today.
            var projectStartYear = ProjectDesignReviewPlan.ProjectTimeline.CreditingPeriodStartDate.ToLocalDateTime();
            DateTime past3YearsDate = projectStartYear.AddYears(-3);
            TimeSpan startTime = DateTime.Now.TimeOfDay;
            // The upper bound is the start date plus the current time of day, so it is never
            // earlier than the start itself and the start year is always included.
            DateTime currentDateTime = projectStartYear.Add(startTime);
            // Steps one year at a time from three years before the start; a start in year Y yields
            // Y-3, Y-2, Y-1 and Y, four entries.
            for (DateTime dateTime = past3YearsDate; dateTime <= currentDateTime; dateTime = dateTime.AddYears(1))
            {
                SelectModel selectModel = new SelectModel()
                {
                    Code = dateTime.Year.ToString(),
                    Content = dateTime.Year.ToString()
                };
                // The loop already produces distinct years, and this check depends on how
                // SelectModel defines equality.
                if (!YearOfChange.Contains(selectModel)) { YearOfChange.Add(selectModel); }
            }
        }

        /// <summary>
        /// Appends a blank entry to the list supplied by the parent, so the caller sees it; this
        /// component does not render that list.
        /// </summary>
        public void OnAddTreeSpecies()
        {
            TreeBiomass.Add(new TreeBiomass());
        }

        public void OnRemoveTreeSpecies(TreeBiomass directEnergy)
        {
            // List.Remove drops the first equal element and does nothing when none matches.
            TreeBiomass.Remove(directEnergy);
            StateHasChanged();
        }

        public void OnAddCarbonChange()
        {
            // A blank CarbonChanges is added to the parameter's list; the re-render then draws one
            // more CarbonPriorChange with the next index.
            LandManagements.carbon_changes.Add(new Zaldetor.Model.CFT.Misc.CarbonChanges());
            StateHasChanged();
        }

        public void OnRemoveCarbon(Zaldetor.Model.CFT.Misc.CarbonChanges crbonChanges)
        {
            // Removes by List.Remove equality on the object the child passed back; later entries
            // shift down and get new one-based indexes on re-render.
            LandManagements.carbon_changes.Remove(crbonChanges);
            StateHasChanged();
        }

        public void ShowConvertedLand(bool value)
        {
            // Because it flips the flag rather than assigning value, the checkbox and the flag
            // stay in step only while every change event comes from this checkbox.
            IsConvertedLand = !IsConvertedLand;
        }
    }
}

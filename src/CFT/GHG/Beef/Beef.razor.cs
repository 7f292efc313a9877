/*
 * Builds the beef assessment screen by hand with a RenderTreeBuilder: a MudTabs strip of eight
 * panels, then a validation summary for the active panel, then a row with the save and delete
 * buttons. Each tab body comes from a Render method that lays out a MudGrid and hands parts of
 * BeefData to child views. Those views edit the data in place through bound values and remove
 * callbacks. Small helpers wrap every widget in its own region, so sequence numbers stay local to
 * each helper. The tabIndex field is shared by the tab strip, the summary switch and the save
 * button, which moves it forward after a successful Save & Continue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Zaldetor.Web.UI.Commons.Client.CFT.Beefs;
using Zaldetor.Web.UI.Commons.Client.CFT.GHG.Crop;
using Zaldetor.Web.UI.Commons.Client.CFT.GHG.Shared;
using Zaldetor.Web.UI.Commons.Client.CFT.Misc;
using Zaldetor.Web.UI.Commons.Client.CFT.Models.Beefs;
using Zaldetor.Web.UI.Commons.Client.CFT.Models.Misc;
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Model;
using Zaldetor.Web.UI.Commons.Client.Helper;
using Zaldetor.Web.UI.Commons.Client.Shared.Misc;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace Zaldetor.Web.UI.Commons.Client.CFT.GHG.Beef

{
    public partial class BeefView : CommonDialogComponent
    {
        /// <summary>
        /// The icon constants hold raw SVG path markup, which is the form MudBlazor takes for its
        /// icon parameters. These first two drive the tab strip's scroll arrows.
        /// </summary>
        private const string SkipPreviousIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M6 6h2v12H6zm3.5 6l8.5 6V6z\"/>";
        private const string SkipNextIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M6 18l8.5-6L6 6v12zM16 6v12h2V6h-2z\"/>";
        /// <summary>
        /// Shown by RenderInfoTitle beside each heading that has an explanatory dialog.
        /// </summary>
        private const string InfoIcon = "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M11 7h2v2h-2zm0 4h2v6h-2zm1-9C6.48 2 2 6.48 2 12s4.48 10 10 10 10-4.48 10-10S17.52 2 12 2zm0 18c-4.41 0-8-3.59-8-8s3.59-8 8-8 8 3.59 8 8-3.59 8-8 8z\"/>";
        /// <summary>
        /// Used as the start icon of every button made by RenderAddButton.
        /// </summary>
        private const string AddIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 13h-6v6h-2v-6H5v-2h6V5h2v6h6v2z\"/>";
        /// <summary>
        /// Dialog text behind the info link on both the manure and the bedding headings. The
        /// embedded \r\n pair is passed to OpenDialog unchanged.
        /// </summary>
        private const string BeddingInfo = "Choose a the bedding type (or types) used for your herd.\r\nClick on the '+ add bedding management’ button to add more options.";

        /// <summary>
        /// Renders three blocks in order: the tab strip, the validation summary and the action row.
        /// All three read tabIndex, so switching tabs re-renders the summary and the save label
        /// together.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudTabs>(0);
            builder.AddAttribute(1, "Class", "pa-6");
            builder.AddAttribute(2, "Rounded", true);
            builder.AddAttribute(3, "MinimumTabWidth", "80px");
            builder.AddAttribute(4, "PrevIcon", SkipPreviousIcon);
            builder.AddAttribute(5, "NextIcon", SkipNextIcon);
            // Two-way binding of the active panel. MudTabs reads tabIndex and writes it back
            // through the callback. Because the panel follows the field, the save handler can move
            // to the next tab simply by incrementing the field.
            builder.AddAttribute(6, "ActivePanelIndex", tabIndex);
            builder.AddAttribute(7, "ActivePanelIndexChanged", EventCallback.Factory.Create<int>(this, value => tabIndex = value));
            // Each RenderTab call opens its own region, so the sequence numbers passed here (9,
            // 24, 35 and so on) only need to be distinct and ascending among siblings. The id
            // given to each panel matches the 0-7 cases used by the summary switch below.
            builder.AddAttribute(8, "ChildContent", (RenderFragment)(panels =>
            {
                RenderTab(panels, 9, "GENERAL", 0, RenderGeneral);
                RenderTab(panels, 24, "BEEF PRODUCTION", 1, RenderBeefProduction);
                RenderTab(panels, 35, "HERD", 2, RenderHerd);
                RenderTab(panels, 279, "GRAZING", 3, RenderGrazing);
                RenderTab(panels, 424, "FEED", 4, RenderFeed);
                RenderTab(panels, 555, "MANURE", 5, RenderManure);
                RenderTab(panels, 665, "ENERGY & PROCESSING", 6, RenderEnergy);
                RenderTab(panels, 714, "TRANSPORT", 7, RenderTransport);
            }));
            // Stores the rendered MudTabs instance in tabs. The capture runs after this builder
            // finishes, so the reference is not yet set during the first render.
            builder.AddComponentReferenceCapture(774, value => tabs = (MudTabs)value);
            builder.CloseComponent();

            // The summary is considered only in edit mode or when ShowErrors is set; a read-only
            // view with ShowErrors off skips it entirely.
            if (IsEditable || ShowErrors)
            {
                // Reset first, so a tabIndex outside 0-7 leaves an empty list and the Count check
                // below hides the block.
                BeefData.ValidationSummary = new List<ValidationSummaryFormModel>();
                // Picks the list that matches the active panel. For example, on the FEED tab
                // (index 4) only FeedValidationSummary messages appear, whatever errors the other
                // tabs hold.
                switch (tabIndex)
                {
                    case 0:
                        BeefData.ValidationSummary = BeefData.GeneralValidationSummary;
                        break;
                    case 1:
                        BeefData.ValidationSummary = BeefData.BeefProductionValidationSummary;
                        break;
                    case 2:
                        BeefData.ValidationSummary = BeefData.HerdValidationSummary;
                        break;
                    case 3:
                        BeefData.ValidationSummary = BeefData.GrazingValidationSummary;
                        break;
                    case 4:
                        BeefData.ValidationSummary = BeefData.FeedValidationSummary;
                        break;
                    case 5:
                        BeefData.ValidationSummary = BeefData.ManureValidationSummary;
                        break;
                    case 6:
                        BeefData.ValidationSummary = BeefData.EnergyValidationSummary;
                        break;
                    case 7:
                        BeefData.ValidationSummary = BeefData.TransportValidationSummary;
                        break;
                }

                // An empty list renders nothing, so a tab without errors shows no heading either.
                if (BeefData.ValidationSummary.Count > 0)
                {
                    builder.OpenElement(775, "div");
                    builder.AddAttribute(776, "class", "pa-6 mb-3 mt-3");
                    RenderTitle(builder, 777, Typo.body1, "<strong>Validation Summary</strong>");
                    // Renders one red MudText per entry, all at sequence 781. Without keys, the
                    // diff pairs messages by their position in the list.
                    foreach (var error in BeefData.ValidationSummary)
                    {
                        builder.OpenComponent<MudText>(781);
                        builder.AddAttribute(782, "Color", Color.Error);
                        builder.AddAttribute(783, "ChildContent", (RenderFragment)(content => content.AddContent(784, error.ErrorMessage)));
                        builder.CloseComponent();
                    }
                    builder.CloseElement();
                }
            }

            // Action row: justify-space-between puts the save button at the left edge and the
            // owner's delete block at the right.
            builder.OpenElement(785, "div");
            builder.AddAttribute(786, "class", "pa-6 d-flex justify-space-between");
            if (IsEditable)
            {
                // The label is fixed at render time.
                string saveText = "Save";
                // Save & Continue applies only while creating and not on the last tab (index 7,
                // TRANSPORT). Editing an existing record, or being on the last tab, gives a plain
                // Save.
                if (FormAction == FormAction.Create && tabIndex != 7)
                {
                    saveText = "Save & Continue";
                }

                builder.OpenComponent<LoadingButton>(787);
                builder.AddAttribute(788, "ButtonType", ButtonType.Button);
                builder.AddAttribute(789, "Variant", Variant.Filled);
                builder.AddAttribute(790, "Color", Color.Primary);
                // OnSave moves forward one tab when the tab saves without errors, whatever ShowErrors
                // is. For example, creating on tab 2 with no errors lands on tab 3. A failed
                // validation keeps the user on tab 2 with the summary showing.
                builder.AddAttribute(791, "OnClickFunc", new Func<Task>(OnSave));
                builder.AddAttribute(792, "Text", saveText);
                builder.AddAttribute(793, "LoadingText", "Saving");
                builder.CloseComponent();
            }

            // Delete controls exist only for a loaded profile whose Role equals "projectOwner"
            // exactly (case-sensitive ordinal comparison). The null check stops the comparison
            // from throwing before the profile is set.
            if (UserProfile != null && UserProfile.Role == "projectOwner")
            {
                builder.OpenElement(794, "div");
                builder.OpenComponent<LoadingButton>(795);
                // The button is disabled while BeefGhg.Status is null or empty, so it cannot be
                // pressed for an assessment that has no status.
                builder.AddAttribute(796, "IsDisabled", string.IsNullOrEmpty(BeefGhg.Status));
                builder.AddAttribute(797, "ButtonType", ButtonType.Button);
                builder.AddAttribute(798, "Variant", Variant.Filled);
                builder.AddAttribute(799, "Color", Color.Error);
                // The button only raises OnDeleteClick. The deletion itself is wired to the
                // popover's OnReject, which calls OnDeleteGHG.
                builder.AddAttribute(800, "OnClick", EventCallback.Factory.Create<string>(this, OnDeleteClick));
                builder.AddAttribute(801, "Text", "delete");
                builder.AddAttribute(802, "LoadingText", "deleting");
                builder.CloseComponent();
                builder.OpenComponent<GHGPopover>(804);
                builder.AddAttribute(805, "OnReject", EventCallback.Factory.Create(this, OnDeleteGHG));
                // isOpenPopover is bound both ways, so the popover and this view agree on whether
                // it is open.
                builder.AddAttribute(806, "IsOpenPopover", isOpenPopover);
                builder.AddAttribute(807, "IsOpenPopoverChanged", EventCallback.Factory.Create<bool>(this, value => isOpenPopover = value));
                builder.CloseComponent();
                builder.CloseElement();
            }
            builder.CloseElement();
        }

        /// <summary>
        /// GENERAL tab: passes the farm and the field list to GeneralView. Field selections come
        /// back as a list of strings through SetAssessmentName.
        /// </summary>
        private void RenderGeneral(RenderTreeBuilder builder)
        {
            builder.OpenComponent<GeneralView>(14);
            builder.AddAttribute(15, "FormAction", FormAction);
            builder.AddAttribute(16, "GhgSelectedField", GhgSelectedField);
            builder.AddAttribute(17, "GHGType", "Beef");
            builder.AddAttribute(18, "OnFieldSelect", EventCallback.Factory.Create<List<string>>(this, SetAssessmentName));
            builder.AddAttribute(19, "IsEditable", IsEditable);
            builder.AddAttribute(20, "ProjectDesignReviewPlan", ProjectDesignReviewPlan);
            builder.AddAttribute(21, "GhgFields", BeefGhg.Fields);
            builder.AddAttribute(22, "Farm", BeefData.farm);
            builder.CloseComponent();
        }

        /// <summary>
        /// Reads ProjectDesignReviewPlan.ProjectTimeline.CommencementDate directly, so both objects
        /// must be non-null whenever this tab's content renders.
        /// </summary>
        private void RenderBeefProduction(RenderTreeBuilder builder)
        {
            builder.OpenComponent<BeefProductions>(29);
            builder.AddAttribute(30, "IsEditable", IsEditable);
            builder.AddAttribute(31, "BeefProduction", BeefData.beef_production);
            builder.AddAttribute(32, "CommencementDate", ProjectDesignReviewPlan.ProjectTimeline.CommencementDate);
            builder.AddAttribute(33, "YearOption", YearOption);
            builder.CloseComponent();
        }

        /// <summary>
        /// HERD tab: a 12-column grid holding the intro, the weight unit row, one HerdView per herd
        /// section, the add button and the optional herd characteristics.
        /// </summary>
        private void RenderHerd(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudGrid>(40);
            builder.AddAttribute(41, "Class", "mb-3 mt-8");
            builder.AddAttribute(42, "Justify", Justify.Center);
            builder.AddAttribute(43, "ChildContent", (RenderFragment)(grid =>
            {
                RenderItem(grid, 44, 12, null, item =>
                {
                    RenderTitle(item, 47, Typo.h5, "<b>2. Your herd</b>");
                    RenderText(item, 52, Typo.subtitle1, "mb-1 mt-2", "Please fill in the average number of animals on the farm for the reference year, the number of animals sold and the number purchased. If you indicate sold animals, the total milk footprint is reduced as a part of the emissions is allocated to the production of meat (the weight gain and used feed energy determine this). Dead animals are NOT included under sold animals, as the GHG footprint per milk/meat would be underestimated.");
                    RenderText(item, 58, Typo.subtitle1, "mb-2", "Note, the average daily weight gain can be customised in the farm settings.");
                });
                // Empty 7-column spacer. With the 2-column label and the 3-column select, the row
                // totals 12, which pushes the unit picker to the right on large screens.
                RenderItem(grid, 64, 7, null, null);
                RenderItem(grid, 67, 2, "ta-right center-content-vertical", item =>
                    RenderInfoTitle(item, 71, Typo.subtitle1, "Live weight unit", "Changing the selected unit will not convert data already entered"));
                RenderItem(grid, 87, 3, "pl-0 pr-0", RenderWeightUnitSelect);

                // Copies the loop variable into index and count so that each lambda, which runs
                // later when the fragment renders, sees its own position. HerdView receives the
                // 1-based count.
                for (int position = 0; position < BeefData.herd_sections.Count; position++)
                {
                    int index = position;
                    int count = position + 1;
                    RenderItem(grid, 105, 12, null, item =>
                    {
                        // A null slot renders an empty grid item instead of a HerdView.
                        if (BeefData.herd_sections[index] != null)
                        {
                            // Collects the phases used by other sections. For example, phases [A,
                            // B, C] give [A, C] for the second section. Every section sharing this
                            // section's phase is dropped, so the current phase never appears in
                            // its own list, even when duplicated.
                            List<string> selectedPhases = BeefData.herd_sections
                                .Where(x => x.phase != BeefData.herd_sections[index].phase)
                                .Select(x => x.phase)
                                .ToList();
                            item.OpenComponent<HerdView>(108);
                            item.AddAttribute(109, "GHGType", GHGEnums.Beef);
                            item.AddAttribute(110, "SelectedPhases", selectedPhases);
                            item.AddAttribute(111, "Index", count);
                            item.AddAttribute(112, "BeefData", BeefData);
                            item.AddAttribute(113, "IsEditable", IsEditable);
                            item.AddAttribute(114, "HerdSection", BeefData.herd_sections[index]);
                            // Removal goes through an EventCallback, so this view re-renders after
                            // OnRemoveHerd runs and the loop draws one fewer HerdView.
                            item.AddAttribute(115, "OnRemoveAction", EventCallback.Factory.Create<HerdSectionFormModel>(this, OnRemoveHerd));
                            item.CloseComponent();
                        }
                    });
                }

                if (IsEditable)
                {
                    // Add buttons appear only in edit mode; the same guard wraps the add button of
                    // every repeating list on the other tabs.
                    RenderItem(grid, 116, 12, null, item => RenderAddButton(item, 119, "Add Herd Animal Category", () => OnAddHerd()));
                }

                // Herd characteristics are optional. Each field writes straight back into
                // BeefData.herd_characteristics through its setter lambda, and because the values
                // are nullable, clearing a field stores null.
                RenderItem(grid, 127, 12, null, item =>
                    RenderInfoTitle(item, 130, Typo.h6, "<strong>Herd characteristics</strong>", "These optional properties do not affect emissions calculations, and are only used for indicators on the \"Performance\" tab of results."));

                RenderItem(grid, 146, 12, null, item =>
                    RenderFieldWithMonths(item, 149, "Age first calving (optional)", "herd_characteristics_age_first_calving_input", "Enter age first calving",
                        BeefData.herd_characteristics.age_first_calving, value => BeefData.herd_characteristics.age_first_calving = value));

                RenderItem(grid, 171, 12, null, item =>
                    RenderFieldWithMonths(item, 174, "Calving interval (optional)", "herd_characteristics_calving_interval_input", "Enter calving interval",
                        BeefData.herd_characteristics.calving_interval, value => BeefData.herd_characteristics.calving_interval = value));

                RenderItem(grid, 196, 12, null, item =>
                {
                    RenderInfoTitle(item, 199, Typo.subtitle1, "Calving rate (optional)", "Defined as the number of cows that calve divided by the number of cows mated, usually pertaining to the herd and not the number of matings for an individual (could be expressed as percentage or fraction).");
                    // Unlike the neighbouring fields, calving rate and replacement rate have no
                    // months suffix; the info text allows a percentage or a fraction.
                    RenderNumericField(item, 215, "herd_characteristics_calving_rate_input", "Enter calving rate",
                        BeefData.herd_characteristics.calving_rate, value => BeefData.herd_characteristics.calving_rate = value);
                });

                RenderItem(grid, 225, 12, null, item =>
                {
                    RenderInfoTitle(item, 228, Typo.subtitle1, "Replacement rate (optional)", "The number of animals required to replace animals that have left the herd during a defined period (usually 12 months) expressed as a percentage of the average herd size during the same period.");
                    RenderNumericField(item, 244, "herd_characteristics_replacement_rate_input", "Enter replacement rate",
                        BeefData.herd_characteristics.replacement_rate, value => BeefData.herd_characteristics.replacement_rate = value);
                });

                RenderItem(grid, 254, 12, null, item =>
                    RenderFieldWithMonths(item, 257, "Time to slaughter (optional)", "herd_characteristics_time_to_slaughter_input", "Enter time to slaughter",
                        BeefData.herd_characteristics.time_to_slaughter, value => BeefData.herd_characteristics.time_to_slaughter = value));
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// The select shows WeightUnit through its Text binding, while the code of a picked item
        /// goes to OnWeightUnitValueChanged. The info dialog beside it tells users that entered
        /// values are not converted.
        /// </summary>
        private void RenderWeightUnitSelect(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudSelect<string>>(91);
            builder.AddAttribute(92, "zaldetor-id", "weight_unit_select");
            builder.AddAttribute(93, "ReadOnly", !IsEditable);
            builder.AddAttribute(94, "Placeholder", "Choose weight unit");
            builder.AddAttribute(95, "Variant", Variant.Text);
            builder.AddAttribute(96, "ValueChanged", EventCallback.Factory.Create<string>(this, w => OnWeightUnitValueChanged(w)));
            builder.AddAttribute(97, "AnchorOrigin", Origin.BottomCenter);
            builder.AddAttribute(98, "Text", WeightUnit);
            builder.AddAttribute(99, "TextChanged", EventCallback.Factory.Create<string>(this, value => WeightUnit = value));
            // Options come from BeefSelect.WeightUnit; each item uses its Code as the value and
            // its Content as the label.
            builder.AddAttribute(100, "ChildContent", (RenderFragment)(items => RenderSelectItems(items, 101, BeefSelect.WeightUnit)));
            builder.CloseComponent();
        }

        /// <summary>
        /// GRAZING tab: one grazing block per herd section, then the grassland area, then the
        /// fertiliser applications.
        /// </summary>
        private void RenderGrazing(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudGrid>(284);
            builder.AddAttribute(285, "Class", "mt-8");
            builder.AddAttribute(286, "ChildContent", (RenderFragment)(grid =>
            {
                RenderItem(grid, 287, 12, null, item =>
                {
                    RenderTitle(item, 290, Typo.h5, "<b>3. Grazing</b>");
                    RenderText(item, 295, Typo.subtitle1, "mt-2 mb-1", "Please provide the information to estimate the amount of grazing time, total days and average hours per day during the grazing period and the select the grazing type and grass quality.");
                    RenderText(item, 301, Typo.subtitle1, "mb-2", "When entering the ‘hours/day’ grazing enter the entire time in the field. You do not need to estimate just the time spent eating by the cow.");
                });

                // position counts every grazing entry, including skipped ones, so the Index given
                // to GrazingView is the 0-based place in BeefData.grazing. For example, with
                // entries ["", "Cows"] the Cows block gets Index 1.
                int position = 0;
                foreach (var grazing in BeefData.grazing)
                {
                    int index = position;
                    // Entries with no herd_section are not shown, since herd_section also supplies
                    // the block title.
                    if (!string.IsNullOrEmpty(grazing.herd_section))
                    {
                        RenderItem(grid, 306, 12, "mt-8", item =>
                        {
                            item.OpenComponent<GrazingView>(310);
                            item.AddAttribute(311, "Index", index);
                            item.AddAttribute(312, "IsEditable", IsEditable);
                            item.AddAttribute(313, "Grazing", grazing);
                            item.AddAttribute(314, "Title", grazing.herd_section);
                            item.CloseComponent();
                        });
                    }
                    position++;
                }

                RenderItem(grid, 315, 12, "mt-8", item =>
                {
                    RenderInfoTitle(item, 319, Typo.h6, "<strong>Grassland fertilisation</strong>", "Enter data on fertiliser application rate per unit of area.\r\nNote1: You can enter inputs by 'fertiliser weight' or by 'units' of the active ingredient, such as units of N (nitrogen).\r\n\r\nNote2: If there are multiple applications of a unique product in a single month you can aggregate to a single \"Fertiliser application\". But please create a new \"Fertilizer Application\" for each month that a product is applied and use the midpoint of the month as the date of application.\r\n\r\nResults will be more accurate if each unique application of a product is recorded separately.");
                    RenderText(item, 335, Typo.subtitle1, "mt-2 mb-1", "Complete this section for grassland used for feeding your herd only. This should include areas used for grazing your herd and/or areas used for both grazing and harvested grass fed to your own herd. Areas used only for harvested grass (not grazing) including grass silage and hay can be filled out in the crop module.");
                    RenderText(item, 341, Typo.subtitle1, "mt-2 mb-1", "Enter data on fertiliser application rate per unit of area. Note that you can enter inputs by 'fertiliser weight' OR by 'units' of the active ingredient, such as units of N (nitrogen).");
                    RenderText(item, 347, Typo.subtitle1, "mb-2", "If your fertiliser type is not listed, you can compose your own, selecting your own values for active ingredients.");
                });

                RenderItem(grid, 353, 12, "pb-0", item =>
                    RenderInfoTitle(item, 357, Typo.subtitle1, "Grassland area", "Grazing area and/or grazing and harvested grass area"));

                RenderItem(grid, 373, 6, "pt-0", item =>
                {
                    item.OpenComponent<MudTextField<double>>(377);
                    item.AddAttribute(378, "zaldetor-id", "grazing_area_value_input");
                    item.AddAttribute(379, "ReadOnly", !IsEditable);
                    // For gives MudBlazor the property expression it uses to find validation
                    // messages for grazing_area.Value; Value and ValueChanged carry the actual
                    // binding. The path dereferences grazing_area, so it must exist before this
                    // tab renders.
                    item.AddAttribute(380, "For", (Expression<Func<double>>)(() => BeefData.general.grazing_area.Value));
                    item.AddAttribute(381, "Variant", Variant.Text);
                    item.AddAttribute(382, "Value", BeefData.general.grazing_area.Value);
                    item.AddAttribute(383, "ValueChanged", EventCallback.Factory.Create<double>(this, value => BeefData.general.grazing_area.Value = value));
                    item.CloseComponent();
                });

                RenderItem(grid, 385, 6, "pt-0", item =>
                {
                    item.OpenComponent<MudSelect<string>>(389);
                    item.AddAttribute(390, "zaldetor-id", "grazing_area_unit_select");
                    item.AddAttribute(391, "ReadOnly", !IsEditable);
                    item.AddAttribute(392, "Variant", Variant.Text);
                    item.AddAttribute(393, "For", (Expression<Func<string>>)(() => BeefData.general.grazing_area.Unit));
                    item.AddAttribute(394, "Placeholder", "Choose grazing area unit");
                    item.AddAttribute(395, "AnchorOrigin", Origin.BottomCenter);
                    item.AddAttribute(396, "Value", BeefData.general.grazing_area.Unit);
                    item.AddAttribute(397, "ValueChanged", EventCallback.Factory.Create<string>(this, value => BeefData.general.grazing_area.Unit = value));
                    // Area units come from ManureSelect.GrazingAreaUnit and share the same Code
                    // and Content mapping as the other selects.
                    item.AddAttribute(398, "ChildContent", (RenderFragment)(items => RenderSelectItems(items, 399, ManureSelect.GrazingAreaUnit)));
                    item.CloseComponent();
                });

                // Each fertiliser gets a 1-based Index, and every block receives the same NPK
                // error state.
                for (int fertiliser = 0; fertiliser < BeefData.fertilisers.Count; fertiliser++)
                {
                    int index = fertiliser;
                    int count = fertiliser + 1;
                    RenderItem(grid, 403, 12, null, item =>
                    {
                        item.OpenComponent<BeefFertiliserView>(406);
                        item.AddAttribute(407, "IsShowNPKError", IsShowNPKError);
                        item.AddAttribute(408, "NPKError", NPKError);
                        item.AddAttribute(409, "IsEditable", IsEditable);
                        item.AddAttribute(410, "Fertiliser", BeefData.fertilisers[index]);
                        // Passed as a plain Action rather than an EventCallback, so invoking it
                        // does not by itself trigger a re-render of this view.
                        item.AddAttribute(411, "OnRemoveAction", (Action<FertiliserFormModel>)OnRemovedFertiliser);
                        item.AddAttribute(412, "Index", count);
                        item.CloseComponent();
                    });
                }

                if (IsEditable)
                {
                    RenderItem(grid, 413, 12, null, item => RenderAddButton(item, 416, "Add fertiliser application", () => OnAddFertiliser()));
                }
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// FEED tab: two optional sections, each toggled by a checkbox: dry matter intake per
        /// animal, and average feed use for the whole herd.
        /// </summary>
        private void RenderFeed(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudGrid>(429);
            builder.AddAttribute(430, "ChildContent", (RenderFragment)(grid =>
            {
                RenderItem(grid, 431, 12, "mt-8", item =>
                {
                    RenderTitle(item, 435, Typo.h5, "<b>4. Feed</b>");
                    RenderText(item, 440, Typo.subtitle1, "mt-2 mb-1", "If your herd is only grazing and eating grass directly off-field, select \"Average feed use for entire herd\" without adding any Feed Components.");
                    RenderText(item, 446, Typo.subtitle1, "mt-2 mb-1", "Otherwise, if you know dry matter intake (DMI) values, select the first method and add the applicable feed components and additives. Else, select the second method, add applicable feed components and the tool will estimate DMI.");
                });

                RenderItem(grid, 452, 12, null, item =>
                {
                    RenderTitle(item, 455, Typo.h6, "<b>Dry matter intake per animal</b>");
                    // ShowDryMatter receives the new checkbox value. IsDryMatter then decides
                    // below whether the per-animal components and additives render.
                    RenderCheckBox(item, 460, "is_dry_matter_check", IsDryMatter, value => ShowDryMatter(value), "Dry matter intake per animal");
                });

                // The dry-matter branch holds its own add buttons, so these disappear together
                // with the list when the box is unticked.
                if (IsDryMatter)
                {
                    for (int position = 0; position < BeefData.feed_components.Count; position++)
                    {
                        int index = position;
                        int count = position + 1;
                        RenderItem(grid, 468, 12, null, item =>
                        {
                            item.OpenComponent<FeedView>(471);
                            // The same animalCategory value is also handed to each ManureView on
                            // the MANURE tab.
                            item.AddAttribute(472, "AnimalCategory", animalCategory);
                            item.AddAttribute(473, "IsEditable", IsEditable);
                            item.AddAttribute(474, "FeedComponents", BeefData.feed_components[index]);
                            item.AddAttribute(475, "Index", count);
                            item.AddAttribute(476, "OnRemoveAction", (Action<FeedComponentFormModel>)OnRemoveFeedComponents);
                            item.CloseComponent();
                        });
                    }

                    if (IsEditable)
                    {
                        RenderItem(grid, 477, 12, "mt-8", item => RenderAddButton(item, 481, "Add Feed Component", () => OnAddFeedComponents()));
                    }

                    RenderItem(grid, 488, 12, null, item =>
                    {
                        RenderTitle(item, 491, Typo.h6, "<strong>Feed additives</strong>");
                        RenderText(item, 496, Typo.subtitle1, "mt-2 mb-1", "Where applicable, enter any feed additive that has been given to an animal category for the purpose of reducing enteric fermentation. The percentage of animal category should not sum to more than 100% for additives given to the same animal category.");
                    });

                    // Additives go straight into the grid with no MudItem wrapper and no region,
                    // all sharing sequences 501-505. position is read immediately rather than
                    // inside a lambda, so no local copy is needed.
                    for (int position = 0; position < BeefData.feed_additives.Count; position++)
                    {
                        grid.OpenComponent<FeedAdditivesView>(501);
                        grid.AddAttribute(502, "IsEditable", IsEditable);
                        grid.AddAttribute(503, "FeedAdditive", BeefData.feed_additives[position]);
                        grid.AddAttribute(504, "Index", position + 1);
                        grid.AddAttribute(505, "OnRemoveAction", (Action<FeedAdditiveFormModel>)OnRemoveFeedAdditives);
                        grid.CloseComponent();
                    }

                    if (IsEditable)
                    {
                        // The trailing 12 sets md as well as lg, so the button spans the full
                        // width on medium screens too.
                        RenderItem(grid, 506, 12, null, item => RenderAddButton(item, 510, "Add feed additive", () => OnAddFeedAdditives()), 12);
                    }
                }

                RenderItem(grid, 517, 12, null, item =>
                {
                    RenderTitle(item, 520, Typo.h6, "<b>Average feed use for entire herd</b>");
                    RenderCheckBox(item, 525, "is_average_feed_check", IsAverageFeed, value => ShowAverageFeed(value), "Average feed use for entire herd");
                });

                // Both sections iterate the same BeefData.feed_components list, so with both boxes
                // ticked each component is drawn twice, once in each section.
                if (IsAverageFeed)
                {
                    for (int position = 0; position < BeefData.feed_components.Count; position++)
                    {
                        int index = position;
                        int count = position + 1;
                        // The flag is written to the model during rendering, on every render in
                        // which this branch runs.
                        BeefData.feed_components[index].isAverageFeed = true;
                        RenderItem(grid, 533, 12, null, item =>
                        {
                            item.OpenComponent<FeedView>(536);
                            item.AddAttribute(537, "IsEditable", IsEditable);
                            // IsAverageFeed is set to true here and AnimalCategory is not passed,
                            // unlike the per-animal FeedView above.
                            item.AddAttribute(538, "IsAverageFeed", true);
                            item.AddAttribute(539, "FeedComponents", BeefData.feed_components[index]);
                            item.AddAttribute(540, "Index", count);
                            item.AddAttribute(541, "OnRemoveAction", (Action<FeedComponentFormModel>)OnRemoveFeedComponents);
                            item.CloseComponent();
                        });
                    }

                    if (IsEditable)
                    {
                        RenderItem(grid, 542, 12, null, item => RenderAddButton(item, 546, "Add Feed Component", () => OnAddFeedComponents(), "mt-3"), 12);
                    }
                }
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// MANURE tab renders two sibling grids: manure management first, then bedding, each with
        /// its own list and add button.
        /// </summary>
        private void RenderManure(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudGrid>(560);
            builder.AddAttribute(561, "ChildContent", (RenderFragment)(grid =>
            {
                RenderItem(grid, 562, 12, "mt-8", item =>
                {
                    RenderInfoTitle(item, 566, Typo.h6, "<strong>5. Manure </strong>", BeddingInfo);
                    RenderText(item, 582, Typo.subtitle1, "mt-2 mb-1", "Choose a manure management type (excluding grazing) for each animal category in your herd. If no manure management selection is selected for an animal category, grazing will be assumed.");
                    RenderText(item, 588, Typo.subtitle1, "mt-2 mb-1", "Click on the '+ add manure management’ bar to add more options.");
                });

                // One ManureView per BeefData.manure entry, each with a 1-based Index and the
                // shared removal delegate.
                for (int position = 0; position < BeefData.manure.Count; position++)
                {
                    int index = position;
                    int count = position + 1;
                    RenderItem(grid, 593, 12, null, item =>
                    {
                        item.OpenComponent<ManureView>(596);
                        item.AddAttribute(597, "AnimalCategory", animalCategory);
                        item.AddAttribute(598, "IsEditable", IsEditable);
                        item.AddAttribute(599, "Manure", BeefData.manure[index]);
                        item.AddAttribute(600, "Index", count);
                        item.AddAttribute(601, "OnRemoveAction", (Action<ManureFormModel>)OnRemoveManures);
                        item.CloseComponent();
                    });
                }

                if (IsEditable)
                {
                    RenderItem(grid, 602, 12, null, item => RenderAddButton(item, 605, "Add manure management", () => OnAddManures()));
                }
            }));
            builder.CloseComponent();

            // The bedding grid is a sibling of the manure grid, not nested inside it, so it starts
            // its own 12-column layout.
            builder.OpenComponent<MudGrid>(613);
            builder.AddAttribute(614, "ChildContent", (RenderFragment)(grid =>
            {
                RenderItem(grid, 615, 12, "mt-8", item =>
                {
                    RenderInfoTitle(item, 619, Typo.h6, "<strong>5.1 Bedding</strong>", BeddingInfo);
                    RenderText(item, 635, Typo.subtitle1, "mt-2 mb-1", "Choose a the bedding type (or types) used for your herd.");
                    RenderText(item, 641, Typo.subtitle1, "mb-1", "Click on the '+ add bedding management’ button to add more options.");
                });

                for (int position = 0; position < BeefData.bedding.Count; position++)
                {
                    int index = position;
                    int count = position + 1;
                    RenderItem(grid, 646, 12, null, item =>
                    {
                        item.OpenComponent<BeddingView>(649);
                        item.AddAttribute(650, "IsEditable", IsEditable);
                        item.AddAttribute(651, "Bedding", BeefData.bedding[index]);
                        item.AddAttribute(652, "Index", count);
                        item.AddAttribute(653, "OnRemoveAction", (Action<BeddingFormModel>)OnRemoveBedding);
                        item.CloseComponent();
                    });
                }

                if (IsEditable)
                {
                    RenderItem(grid, 654, 12, null, item => RenderAddButton(item, 657, "Add Bedding Management", () => OnAddBedding()));
                }
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// ENERGY tab: one DirectEnergyView per direct_energy entry, each tagged with
        /// GHGEnums.Beef.
        /// </summary>
        private void RenderEnergy(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudGrid>(670);
            builder.AddAttribute(671, "ChildContent", (RenderFragment)(grid =>
            {
                RenderItem(grid, 672, 12, "mt-8", item =>
                {
                    RenderTitle(item, 676, Typo.h6, "<strong>6. Energy & processing</strong>");
                    RenderText(item, 681, Typo.subtitle1, "mt-2 mb-2", "Select the source of energy and enter the amount used during your one year reference period.");
                    RenderText(item, 687, Typo.subtitle1, "mb-1", "Include energy (fuel/electricity) used in the production of grass crops (grazing areas, hay, silage). Energy used in the production of non-grass crops grown on farm and entered in the Cool Farm Tool, is included in the Cool Farm Tool crop footprint and thus should NOT be included here");
                });

                for (int position = 0; position < BeefData.direct_energy.Count; position++)
                {
                    int index = position;
                    int count = position + 1;
                    RenderItem(grid, 692, 12, null, item =>
                    {
                        item.OpenComponent<DirectEnergyView>(695);
                        item.AddAttribute(696, "GHGType", GHGEnums.Beef);
                        item.AddAttribute(697, "IsEditable", IsEditable);
                        item.AddAttribute(698, "DirectEnergy", BeefData.direct_energy[index]);
                        item.AddAttribute(699, "Index", count);
                        item.AddAttribute(700, "OnRemoveAction", (Action<DirectEnergyFormModel>)OnRemovedDirectEnergy);
                        item.CloseComponent();
                    });
                }

                if (IsEditable)
                {
                    RenderItem(grid, 701, 12, null, item => RenderAddButton(item, 705, "Add Energy Usage", () => OnAddDirectEnergy(), "mt-3"), 12);
                }
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// TRANSPORT is the last tab (index 7), so in create mode its button reads Save instead of
        /// Save &amp; Continue.
        /// </summary>
        private void RenderTransport(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudGrid>(719);
            builder.AddAttribute(720, "Class", "mt-8");
            builder.AddAttribute(721, "ChildContent", (RenderFragment)(grid =>
            {
                RenderItem(grid, 722, 12, "d-flex flex-row align-center", item => RenderTitle(item, 726, Typo.h5, "<b>7. Transport</b>"));
                RenderItem(grid, 731, 12, null, item =>
                    RenderText(item, 734, Typo.subtitle1, "mb-2", "Inbound transportation of inputs - such as feed from the mill, or fertiliser from the merchant - to your farm should be included. It is good practice to also include outbound transportation of finished products to the processing site."));

                // The divider sits directly in the grid between the intro text and the transport
                // list, outside any MudItem.
                grid.OpenComponent<MudDivider>(740);
                grid.AddAttribute(741, "Class", "my-2");
                grid.CloseComponent();

                RenderItem(grid, 743, 12, null, item =>
                {
                    RenderTitle(item, 746, Typo.h6, "<strong>Transport</strong>");
                    RenderText(item, 751, Typo.subtitle1, "mb-2", "For each transportation mode, calculate or estimate the weight of goods and distances transported. You may have to allocate bulk or shared transport, in which case add 'User notes' on how this was done.");
                });

                for (int position = 0; position < BeefData.transport.Count; position++)
                {
                    int index = position;
                    int count = position + 1;
                    RenderItem(grid, 756, 12, null, item =>
                    {
                        item.OpenComponent<TransportView>(759);
                        item.AddAttribute(760, "IsEditable", IsEditable);
                        item.AddAttribute(761, "Transport", BeefData.transport[index]);
                        item.AddAttribute(762, "Index", count);
                        item.AddAttribute(763, "OnRemoveAction", (Action<TransportFormModel>)OnRemoveTransport);
                        item.CloseComponent();
                    });
                }

                if (IsEditable)
                {
                    RenderItem(grid, 764, 12, null, item => RenderAddButton(item, 767, "Add transport", () => OnAddTransport()));
                }
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Wraps one MudTabPanel in a region at the given sequence, so the panel's own attributes
        /// can restart at 0. Clicking any tab calls ShowGHGResult with the mouse event.
        /// </summary>
        private void RenderTab(RenderTreeBuilder builder, int sequence, string text, int id, RenderFragment content)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MudTabPanel>(0);
            builder.AddAttribute(1, "Text", text);
            builder.AddAttribute(2, "ID", id);
            builder.AddAttribute(3, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ShowGHGResult));
            builder.AddAttribute(4, "ChildContent", content);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Emits one MudItem. lg is the column span out of 12, and md is set only when given. A
        /// null cssClass or content leaves that attribute out; with no content, the result is an
        /// empty spacer item.
        /// </summary>
        private static void RenderItem(RenderTreeBuilder builder, int sequence, int lg, string cssClass, RenderFragment content, int? md = null)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MudItem>(0);
            // Attribute sequence numbers stay fixed (1-4) even when some are skipped, which lets
            // the diff match attributes across renders.
            if (md.HasValue)
            {
                builder.AddAttribute(1, "md", md.Value);
            }
            builder.AddAttribute(2, "lg", lg);
            if (cssClass != null)
            {
                builder.AddAttribute(3, "Class", cssClass);
            }
            if (content != null)
            {
                builder.AddAttribute(4, "ChildContent", content);
            }
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Uses AddMarkupContent, so the string is inserted as HTML; that is why callers can pass b
        /// and strong tags. Every caller passes a literal string.
        /// </summary>
        private static void RenderTitle(RenderTreeBuilder builder, int sequence, Typo typo, string markup)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MudText>(0);
            builder.AddAttribute(1, "Typo", typo);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(content => content.AddMarkupContent(3, markup)));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Unlike RenderTitle, the text goes through AddContent and is HTML-encoded, so any tags in
        /// it would show literally.
        /// </summary>
        private static void RenderText(RenderTreeBuilder builder, int sequence, Typo typo, string cssClass, string text)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MudText>(0);
            if (cssClass != null)
            {
                builder.AddAttribute(1, "Class", cssClass);
            }
            builder.AddAttribute(2, "Typo", typo);
            builder.AddAttribute(3, "ChildContent", (RenderFragment)(content => content.AddContent(4, text)));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Draws a heading and an info icon link in one flex row; clicking the link passes info to
        /// OpenDialog. The title is rendered at sequence 2 inside this region.
        /// </summary>
        private void RenderInfoTitle(RenderTreeBuilder builder, int sequence, Typo typo, string markup, string info)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "d-flex align-items-center");
            RenderTitle(builder, 2, typo, markup);
            builder.OpenComponent<MudLink>(3);
            builder.AddAttribute(4, "Class", "ml-2");
            // info is captured separately for each call, so each link opens its own text.
            builder.AddAttribute(5, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OpenDialog(info)));
            builder.AddAttribute(6, "Underline", Underline.Always);
            builder.AddAttribute(7, "ChildContent", (RenderFragment)(link =>
            {
                link.OpenComponent<MudIcon>(8);
                link.AddAttribute(9, "Icon", InfoIcon);
                link.AddAttribute(10, "Color", Color.Primary);
                link.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Outlined primary button with the add icon. The Action is wrapped in an EventCallback, so
        /// the view re-renders after the handler adds an item.
        /// </summary>
        private void RenderAddButton(RenderTreeBuilder builder, int sequence, string text, Action onClick, string cssClass = null)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MudButton>(0);
            if (cssClass != null)
            {
                builder.AddAttribute(1, "Class", cssClass);
            }
            builder.AddAttribute(2, "StartIcon", AddIcon);
            builder.AddAttribute(3, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
            builder.AddAttribute(4, "Variant", Variant.Outlined);
            builder.AddAttribute(5, "Color", Color.Primary);
            builder.AddAttribute(6, "ChildContent", (RenderFragment)(content => content.AddContent(7, text)));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Nullable numeric input capped at 999999, with spin buttons hidden and read-only outside
        /// edit mode. Each change is pushed through setValue, which writes into the model.
        /// </summary>
        private void RenderNumericField(RenderTreeBuilder builder, int sequence, string id, string placeholder, double? value, Action<double?> setValue)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MudNumericField<double?>>(0);
            builder.AddAttribute(1, "zaldetor-id", id);
            // Max is cast to double? to match the component's generic type; a plain int would not
            // fit the parameter type when it is assigned.
            builder.AddAttribute(2, "Max", (double?)999999);
            builder.AddAttribute(3, "HideSpinButtons", true);
            builder.AddAttribute(4, "ReadOnly", !IsEditable);
            builder.AddAttribute(5, "Placeholder", placeholder);
            builder.AddAttribute(6, "Variant", Variant.Text);
            builder.AddAttribute(7, "Value", value);
            builder.AddAttribute(8, "ValueChanged", EventCallback.Factory.Create<double?>(this, setValue));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Places the label above, then the numeric field and a months suffix side by side in a
        /// flex row. Sequences 0-4 are local to this region.
        /// </summary>
        private void RenderFieldWithMonths(RenderTreeBuilder builder, int sequence, string label, string id, string placeholder, double? value, Action<double?> setValue)
        {
            builder.OpenRegion(sequence);
            RenderText(builder, 0, Typo.subtitle1, null, label);
            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "class", "d-flex");
            RenderNumericField(builder, 3, id, placeholder, value, setValue);
            RenderText(builder, 4, Typo.subtitle2, null, "months");
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// The checkbox is bound through Value and ValueChanged; the caller's onChanged decides
        /// what the new value does.
        /// </summary>
        private void RenderCheckBox(RenderTreeBuilder builder, int sequence, string id, bool value, Action<bool> onChanged, string label)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MudCheckBox<bool>>(0);
            builder.AddAttribute(1, "zaldetor-id", id);
            builder.AddAttribute(2, "ReadOnly", !IsEditable);
            builder.AddAttribute(3, "Value", value);
            builder.AddAttribute(4, "ValueChanged", EventCallback.Factory.Create<bool>(this, onChanged));
            builder.AddAttribute(5, "Color", Color.Primary);
            builder.AddAttribute(6, "ChildContent", (RenderFragment)(content => content.AddContent(7, label)));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// All items share sequence 0 inside one region. With no keys, the diff matches them by
        /// order, so a reordered source list reuses components by position.
        /// </summary>
        private static void RenderSelectItems(RenderTreeBuilder builder, int sequence, IEnumerable<SelectModel> items)
        {
            builder.OpenRegion(sequence);
            foreach (var item in items)
            {
                builder.OpenComponent<MudSelectItem<string>>(0);
                builder.AddAttribute(1, "Value", item.Code);
                builder.AddAttribute(2, "ChildContent", (RenderFragment)(content => content.AddContent(3, item.Content)));
                builder.CloseComponent();
            }
            builder.CloseRegion();
        }
    }
}

/*
 * Event handlers behind the beef GHG assessment form, working on the component's BeefData and
 * BeefGhg state. Choosing fields sets the assessment name and grazing area, and choosing a weight
 * unit stamps it onto the herd sections. Saving runs tab-specific checks, then the validator for
 * the current tab, which also stores that tab's error summary on BeefData. Only when no errors
 * remain is BeefData converted into BeefGhg, the parent told through OnChange and the next tab
 * opened. Delete and result requests are passed up to the parent through their callbacks.
 */
using Zaldetor.Model.CFT.Misc;
using Zaldetor.Model.Projects;
using Zaldetor.Web.UI.Commons.Client.CFT.Models.Beefs;
using Zaldetor.Web.UI.Commons.Client.CFT.Models.Misc;
using Zaldetor.Web.UI.Commons.Client.Helper;
using Zaldetor.Web.UI.Shared.Geometry;
using Microsoft.AspNetCore.Components;

namespace Zaldetor.Web.UI.Commons.Client.CFT.GHG.Beef;

public partial class BeefView
{
    [Parameter] public EventCallback<Boolean> OnChange { get; set; }
    [Parameter] public EventCallback OnDelete { get; set; }
    [Parameter] public EventCallback<Boolean> OnShowResult { get; set; }
    [Parameter] public FormAction FormAction { get; set; }

    /// <summary>
    /// Names the assessment after the selected fields and sets the grazing area to their total
    /// area. An empty selection changes nothing, keeping the previous name and area.
    /// </summary>
    private void SetAssessmentName(List<String> values)
    {
        if (values.Count > 0)
        {
            AssessmentName = String.Join(",", values);
            BeefData.beef_production.name = AssessmentName;
            // The area is reset before summing, so a smaller new selection does not inherit the
            // old total.
            var total_area_in_sqm = 0.0;
            BeefData.general.grazing_area.Value = 0.0;
            BeefData.general.grazing_area.Unit = string.Empty;
            foreach (var selectedField in values)
            {
                // Fields are matched by name, and a name with no matching field adds no area. If
                // none match, the value ends as 0 and the unit stays empty.
                var field = ProjectDesignReviewPlan.ProjectArea.Fields.FirstOrDefault(x => x.Name == selectedField);
                if (field != null)
                {
                    // ComputedArea is summed in square metres and converted once after the loop,
                    // e.g. fields of 12,000 and 8,000 sqm give 20,000 sqm to convert.
                    total_area_in_sqm += field.ComputedArea;

                    BeefData.general.grazing_area.Unit = ProjectDesignReviewPlan.ProjectArea.DisplayUnit;
                }
            }

            // Only the acre display unit gives acres; every other unit is converted to hectares.
            if (ProjectDesignReviewPlan.ProjectArea.DisplayUnit == nameof(AreaUnit.acre))
            {
                BeefData.general.grazing_area.Value = AreaUnitConverter.SqmToAcre(total_area_in_sqm);
            }
            else
            {
                BeefData.general.grazing_area.Value = AreaUnitConverter.SqmToHectare(total_area_in_sqm);
            }
        }
    }

    /// <summary>
    /// Records the chosen weight unit and applies it to the live, sold and purchased weights of
    /// each herd section. An empty value is ignored and the previous unit is kept.
    /// </summary>
    private void OnWeightUnitValueChanged(string value)
    {
        if (string.IsNullOrEmpty(value))
        {
            return;
        }

        WeightUnit = value;

        if (BeefData.herd_sections.Count() > 0)
        {
            BeefData.herd_sections.ToList().ForEach(s =>
            {
                s.live_weight.Unit = WeightUnit;
                s.sold_weight.Unit = WeightUnit;
                s.purchased_weight.Unit = WeightUnit;
            });
        }
    }

    /// <summary>
    /// Validates only the given tab, stores its error summary on BeefData for the form to show, and
    /// returns the raw error list. The summary is de-duplicated by message but the returned list is
    /// not; OnSave only checks whether it is empty. An unknown tab id returns no errors.
    /// </summary>
    private List<ValidationSummaryFormModel> GetValidationSummary(Int32 tabId)
    {
        List<ValidationSummaryFormModel> errors = new();
        switch (tabId)
        {
            case (Int32)BeefView.Tab.General:
                {
                    // Cleared first so messages from an earlier save disappear once the problem is
                    // fixed.
                    BeefData.GeneralValidationSummary = new List<ValidationSummaryFormModel>();
                    if (!BeefGhg.Fields.Any())
                    {
                        ValidationSummaryFormModel item = new() { PropertyName = "fieldList", ErrorMessage = "At least one field should be selected." };
                        BeefData.GeneralValidationSummary.Add(item);
                        errors.Add(item);
                    }

                    // With fields selected, the list can only hold farm errors at this point, so
                    // the summary is replaced by those alone.
                    if (BeefGhg.Fields.Count > 0)
                    {
                        var farmErrors = farmFormValidator.Validate(BeefData.farm).Errors.Select(x => new ValidationSummaryFormModel { PropertyName = x.PropertyName, ErrorMessage = x.ErrorMessage }).ToList();
                        errors.AddRange(farmErrors);
                        BeefData.GeneralValidationSummary = errors.DistinctBy(c => c.ErrorMessage).ToList();
                    }
                    break;
                }
            case (Int32)BeefView.Tab.BeefProduction:
                {
                    errors = beefProductionValidator.Validate(BeefData.beef_production).Errors.Select(x => new ValidationSummaryFormModel { PropertyName = x.PropertyName, ErrorMessage = x.ErrorMessage }).ToList();
                    BeefData.BeefProductionValidationSummary = errors.DistinctBy(c => c.ErrorMessage).ToList();
                    break;
                }
            case (Int32)BeefView.Tab.Herd:
                {
                    errors = herdSectionListValidator.Validate(BeefData.herd_sections).Errors.Select(x => new ValidationSummaryFormModel { PropertyName = x.PropertyName, ErrorMessage = x.ErrorMessage }).ToList();
                    BeefData.HerdValidationSummary = errors.DistinctBy(c => c.ErrorMessage).ToList();
                    break;
                }
            case (Int32)BeefView.Tab.Grazing:
                {
                    // The grazing validator checks the whole BeefData, while fertilisers are
                    // checked on their own. Both sets share the grazing summary.
                    var grazingErrors = grazingListValidator.Validate(BeefData).Errors.Select(x => new ValidationSummaryFormModel { PropertyName = x.PropertyName, ErrorMessage = x.ErrorMessage }).ToList();
                    var fertiliserErrors = fertiliserListValidator.Validate(BeefData.fertilisers).Errors.Select(x => new ValidationSummaryFormModel { PropertyName = x.PropertyName, ErrorMessage = x.ErrorMessage }).ToList();
                    errors.AddRange(grazingErrors);
                    errors.AddRange(fertiliserErrors);
                    BeefData.GrazingValidationSummary = errors.DistinctBy(c => c.ErrorMessage).ToList();
                    break;
                }
            case (Int32)BeefView.Tab.Feed:
                {
                    // Feed rules depend on which of two input methods is chosen, so they are built
                    // in CheckFeedValidation rather than by a single validator.
                    errors = CheckFeedValidation();
                    if (errors.Count > 0)
                    {
                        BeefData.FeedValidationSummary = errors.DistinctBy(c => c.ErrorMessage).ToList();
                    }
                    else
                    {
                        BeefData.FeedValidationSummary = new List<ValidationSummaryFormModel>();
                    }
                    break;
                }
            case (Int32)BeefView.Tab.ManureMgt:
                {
                    // Manure and bedding errors are merged into one manure summary.
                    var manureErrors = manureListValidator.Validate(BeefData.manure).Errors.Select(x => new ValidationSummaryFormModel { PropertyName = x.PropertyName, ErrorMessage = x.ErrorMessage }).ToList();
                    var beddingErrors = beddingListValidator.Validate(BeefData.bedding).Errors.Select(x => new ValidationSummaryFormModel { PropertyName = x.PropertyName, ErrorMessage = x.ErrorMessage }).ToList();
                    errors.AddRange(manureErrors);
                    errors.AddRange(beddingErrors);
                    BeefData.ManureValidationSummary = errors.DistinctBy(c => c.ErrorMessage).ToList();
                    break;
                }
            case (Int32)BeefView.Tab.EnergyStatic:
                {
                    errors = directEnergyListValidator.Validate(BeefData.direct_energy).Errors.Select(x => new ValidationSummaryFormModel { PropertyName = x.PropertyName, ErrorMessage = x.ErrorMessage }).ToList();
                    BeefData.EnergyValidationSummary = errors.DistinctBy(c => c.ErrorMessage).ToList();
                    break;
                }
            case (Int32)BeefView.Tab.TransportStatic:
                {
                    errors = transportListValidator.Validate(BeefData.transport).Errors.Select(x => new ValidationSummaryFormModel { PropertyName = x.PropertyName, ErrorMessage = x.ErrorMessage }).ToList();
                    BeefData.TransportValidationSummary = errors.DistinctBy(c => c.ErrorMessage).ToList();
                    break;
                }
            default:
                {
                    break;
                }
        }

        return errors;
    }

    /// <summary>
    /// Builds feed-tab errors by hand from the IsAverageFeed and IsDryMatter flags. With neither
    /// set, it asks the user to choose a method. With dry matter only, it checks feed components
    /// per stocked herd section and feed additives. With average feed only, it checks each
    /// component's feed, region and percentage. With both flags set, no branch runs and the list is
    /// empty.
    /// </summary>
    private List<ValidationSummaryFormModel> CheckFeedValidation()
    {
        var errors = new List<ValidationSummaryFormModel>();

        // I dont know both methods
        if (IsAverageFeed == false && IsDryMatter == false)
        {
            errors.Add(new ValidationSummaryFormModel { ErrorMessage = "If you know dry matter intake (DMI) values, select the first method. Otherwise, select the second method" });
        } // I know DMI values
        else if (IsAverageFeed == false && IsDryMatter == true)
        {
            // At least one feed component is required; the coverage checks below run only when
            // some exist.
            if (BeefData.feed_components.Count == 0)
            {
                errors.Add(new ValidationSummaryFormModel { ErrorMessage = "Require at least one feed component" });
            }
            else
            {
                // Check number of feed component with distinct herd sections
                List<string> herdSections = BeefData.herd_sections.Where(c => c.animals > 0).Select(c => c.phase).ToList();

                // Counts are compared first: e.g. three herd sections holding animals but only two
                // feed components already fails, whatever sections the components name.
                if (herdSections.Count > BeefData.feed_components.Count)
                {
                    errors.Add(new ValidationSummaryFormModel { ErrorMessage = "Require at least one entry per animal category in herd" });
                }

                List<string> feedComponentHerdSections = BeefData.feed_components.Select(c => c.herd_section).ToList();
                List<string> matchSections = herdSections.Intersect(feedComponentHerdSections).ToList();
                // Only the first stocked herd section without a feed component is reported, and
                // the loop breaks after one message. E.g. sections "Cows" and "Calves" with feed
                // only for "Cows" gives "Require entry for Calves".
                foreach (var section in herdSections)
                {
                    if (!matchSections.Contains(section))
                    {
                        errors.Add(new ValidationSummaryFormModel { ErrorMessage = "Require entry for " + section });
                        break;
                    }
                }
            }

            // Each feed component is checked field by field, so one component can add several
            // messages.
            if (BeefData.feed_components.Count > 0)
            {
                foreach (var item in BeefData.feed_components)
                {
                    if (string.IsNullOrWhiteSpace(item.herd_section))
                    {
                        errors.Add(new ValidationSummaryFormModel { ErrorMessage = "Animal category is required." });
                    }

                    if (string.IsNullOrWhiteSpace(item.item))
                    {
                        errors.Add(new ValidationSummaryFormModel { ErrorMessage = "Feed component is required." });
                    }

                    if (string.IsNullOrWhiteSpace(item.region))
                    {
                        errors.Add(new ValidationSummaryFormModel { ErrorMessage = "Region is required." });
                    }

                    Int32 number_of_days = item.number_of_days;
                    // Days run from 1 to 366 inclusive, which allows a leap year; 0 and 367 both
                    // fail.
                    if (number_of_days <= 0 || number_of_days > 366)
                    {
                        errors.Add(new ValidationSummaryFormModel { ErrorMessage = "Number of days must be greater than 0 and less than or equal to 366." });
                    }

                    Double _value = item.dry_matter.Value;
                    if (_value <= 0.0)
                    {
                        errors.Add(new ValidationSummaryFormModel { ErrorMessage = "DM / animal / day must be greated than 0." });
                    }

                    if (string.IsNullOrWhiteSpace(item.dry_matter.Unit))
                    {
                        errors.Add(new ValidationSummaryFormModel { ErrorMessage = "DM / animal / day unit is required." });
                    }
                }
            }

            // Feed additives are optional, but each one present must name its herd section and
            // type and give a positive dose, a dose unit and a positive day count.
            if (BeefData.feed_additives.Count > 0)
            {
                foreach (var item in BeefData.feed_additives)
                {
                    if (string.IsNullOrWhiteSpace(item.herd_section))
                    {
                        errors.Add(new ValidationSummaryFormModel { ErrorMessage = "Animal category is required" });
                    }

                    if (string.IsNullOrWhiteSpace(item.type))
                    {
                        errors.Add(new ValidationSummaryFormModel { ErrorMessage = "Feed additive type is required" });
                    }

                    Double dose = item.dose;
                    if (dose <= 0.0)
                    {
                        errors.Add(new ValidationSummaryFormModel { ErrorMessage = "Dose of additive must be greater than 0" });
                    }

                    if (string.IsNullOrWhiteSpace(item.dose_unit))
                    {
                        errors.Add(new ValidationSummaryFormModel { ErrorMessage = "Dose unit is required for each feed additive" });
                    }

                    Int32 number_of_days = item.days;
                    if (number_of_days <= 0)
                    {
                        errors.Add(new ValidationSummaryFormModel { ErrorMessage = "Number of days is required for each feed additive" });
                    }

                    Double categoryPercentage = item.herd_section_percentage;
                    // The share of the category receiving the additive must be above 0 and at most
                    // 100: 100 passes, while 0 and 100.5 fail.
                    if (categoryPercentage <= 0 || categoryPercentage > 100)
                    {
                        errors.Add(new ValidationSummaryFormModel { ErrorMessage = "Percentage of animal category receiving the additive must be greater than 0 and less than or equal to 100." });
                    }
                }
            }
        }
        else if (IsAverageFeed == true && IsDryMatter == false)
        {
            // In the average-feed method, an empty component list passes; only the components
            // present are checked.
            foreach (var item in BeefData.feed_components)
            {
                if (string.IsNullOrWhiteSpace(item.item))
                {
                    errors.Add(new ValidationSummaryFormModel { ErrorMessage = "Feed is required for each feed component" });
                }

                if (string.IsNullOrWhiteSpace(item.region))
                {
                    errors.Add(new ValidationSummaryFormModel { ErrorMessage = "Region is required for each feed component" });
                }

                // The percentage is text here: blank text and the exact text "0" fail, and any
                // other text passes this check.
                if (string.IsNullOrWhiteSpace(item.percentage) || item.percentage == "0")
                {
                    errors.Add(new ValidationSummaryFormModel { ErrorMessage = "Percentage is required for each feed component" });
                }
            }
        }

        return errors;
    }

    /// <summary>
    /// Saves the current tab: tab-specific checks run first, then the tab's validator. Any failure
    /// keeps the form editable and stops before anything is handed to the parent. On success, the
    /// data is converted for BeefGhg, OnChange is raised and the next tab is selected.
    /// </summary>
    private async Task OnSave()
    {
        StateHasChanged();

        //live weight unit required
        if (tabIndex == (Int32)BeefView.Tab.Herd)
        {
            if (string.IsNullOrEmpty(WeightUnit))
            {
                BeefData.ValidationSummary.Add(new ValidationSummaryFormModel { ErrorMessage = "Live weight unit required." });
                IsEditable = true;
                StateHasChanged();
                return;
            }
        }

        if (tabIndex == (Int32)BeefView.Tab.Grazing)
        {
            // Each fertiliser's N, P2O5 and K2O figures are checked in list order, and the first
            // failing one stops the save with its message in NPKError.
            Int32 fertiliserCount = 0;
            foreach (var item in BeefData.fertilisers)
            {
                fertiliserCount++;
                // Total N must equal nitric plus urea plus ammonia exactly: with 10, 20 and 16,
                // the total must be 46, and 45 or 47 fails.
                var totalCalculatedN = item.custom_ingredients.n_nitric_percentage + item.custom_ingredients.n_urea_percentage + item.custom_ingredients.n_ammonia_percentage;
                if (((item.custom_ingredients.n_total_percentage < totalCalculatedN) || item.custom_ingredients.n_total_percentage > totalCalculatedN))
                {
                    IsShowNPKError = true;
                    NPKError = "Total N entered does not match calculated total.";
                    IsEditable = true;
                    StateHasChanged();
                    return;
                }

                // Nitrogen plus P2O5 plus K2O may not exceed 100%: e.g. 46 + 46 + 10 = 102 fails,
                // while exactly 100 passes.
                var total = totalCalculatedN + item.custom_ingredients.p2o5_percentage + item.custom_ingredients.k2o_percentage;
                if (total > 100)
                {
                    IsShowNPKError = true;
                    NPKError = "Total ingredients add up to over 100%.";
                    IsEditable = true;
                    StateHasChanged();
                    return;
                }
            }

            // Reached only when every fertiliser passed, so an NPK message from an earlier save is
            // cleared here.
            IsShowNPKError = false;
            NPKError = string.Empty;
        }

        // The edited herd sections are copied into BeefData before validating, so the herd
        // validator and the feed check see the current edits.
        BeefData.herd_sections = HerdSections;
        var errors = GetValidationSummary(tabIndex);
        if (errors.Count > 0)
        {
            IsEditable = true;
            StateHasChanged();
            return;
        }

        // BeefGhg receives the converted data before OnChange fires, so the parent sees the saved
        // values.
        BeefGhg.BeefData = BeefData.ToDbEntity();
        await OnChange.InvokeAsync();

        // Saving on the TransportStatic tab keeps that tab open; every other tab moves on to the
        // next one.
        if (tabIndex != (Int32)BeefView.Tab.TransportStatic)
        {
            ++tabIndex;
        }

        StateHasChanged();
    }

    private void OnDeleteClick()
    {
        // Opens or closes the delete confirmation popover.
        isOpenPopover = !isOpenPopover;
        StateHasChanged();
    }

    private async void OnDeleteGHG()
    {
        // Deletion is left to the parent; this component only raises OnDelete.
        await OnDelete.InvokeAsync();
    }

    private async void ShowGHGResult()
    {
        // Asks the parent to show results, passing true only from the General tab and false from
        // every other tab.
        if (tabIndex != (Int32)BeefView.Tab.General)
        {
            await OnShowResult.InvokeAsync(false);
        }
        else
        {
            await OnShowResult.InvokeAsync(true);
        }
    }
}

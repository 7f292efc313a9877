/*
 * Edits one dairy greenhouse-gas assessment as an eight-tab form: general, milk, herd, grazing,
 * feed, manure, energy and transport. The form is built in C# in BuildRenderTree. OnParametersSet
 * copies the incoming DairyData into working lists (herd sections, per-herd-section feed lists and
 * manure animal categories) and stores validation summaries for tabs 1 to 7. The tab builders then
 * bind child views to those lists and to DairyData. OnSave folds the working lists back into
 * DairyData and validates only the active tab. If that passes, it writes DairyGhg.DairyData,
 * raises OnChange and moves on a tab, while rendering shows whatever summary was last stored for
 * the active tab.
 */
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using FluentValidation.Results;
using MudBlazor;
using Zaldetor.Model.CFT.Dairys;
using Zaldetor.Model.Users;
using Zaldetor.Web.UI.Commons.Client.CFT.GHG.Shared;
using Zaldetor.Web.UI.Commons.Client.CFT.Models.Dairys;
using Zaldetor.Web.UI.Commons.Client.CFT.Models.Misc;
using Zaldetor.Model.Projects.PDRP;
using Zaldetor.Web.UI.Shared.Geometry;
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Model;
using Zaldetor.Web.UI.Commons.Client.Helper;
using Zaldetor.Web.UI.Commons.Client.CFT.Dairys;
using Zaldetor.Web.UI.Commons.Client.CFT.Misc;
using Zaldetor.Model.CFT.Misc;
using Zaldetor.Web.UI.Commons.Client.Shared.Misc;

namespace Zaldetor.Web.UI.Commons.Client.CFT.GHG.Dairy
{
    /// <summary>
    /// Derives from CommonDialogComponent, whose OpenDialog the info links call. The component has
    /// no markup: every element, including the tabs, the validation summary and the footer buttons,
    /// is emitted by BuildRenderTree and the private builder helpers below.
    /// </summary>
    public class DairyView : CommonDialogComponent
    {
        /// <summary>
        /// Raised after a successful save, once DairyGhg.DairyData has been replaced with the
        /// converted form data.
        /// </summary>
        [Parameter] public EventCallback<bool> OnChange { get; set; }
        /// <summary>
        /// Raised through OnDeleteGHG when the delete confirmation popover fires OnReject. Only
        /// users whose role is projectOwner get the delete button and popover.
        /// </summary>
        [Parameter] public EventCallback OnDelete { get; set; }
        /// <summary>
        /// Raised on each tab header click. The argument is true when tabIndex is 0 at the moment
        /// of the click, otherwise false.
        /// </summary>
        [Parameter] public EventCallback<bool> OnShowResult { get; set; }

        /// <summary>
        /// Only Role is read. The value "projectOwner" shows the delete button and its popover.
        /// Until the cascade supplies a user, an empty one stands in, so the null check in the
        /// footer does not decide anything on its own.
        /// </summary>
        [CascadingParameter] public Zaldetor.Model.Users.User UserProfile { get; set; } = new();
        /// <summary>
        /// Passed unchanged to GeneralView.
        /// </summary>
        [Parameter] public FormAction FormAction { get; set; }
        /// <summary>
        /// Supplies Fields, read by the general-tab check and by GeneralView, and Status, which
        /// enables the delete button. It receives the converted DairyData when a save passes
        /// validation.
        /// </summary>
        [Parameter] public DairyGhg DairyGhg { get; set; } = new();
        /// <summary>
        /// The form model every tab edits in place. It also carries the per-tab validation summary
        /// lists that GetValidationSummary writes and BuildRenderTree reads.
        /// </summary>
        [Parameter] public DairyDataFormModel DairyData { get; set; } = new();
        /// <summary>
        /// When false, inputs are read-only and the add buttons and save button are not rendered.
        /// Validation summaries can still show if ShowErrors is true.
        /// </summary>
        [Parameter] public bool IsEditable { get; set; } = true;

        /// <summary>
        /// Forwarded only to MilkProductionView.
        /// </summary>
        [Parameter] public string YearOption { get; set; } = string.Empty;
        /// <summary>
        /// Lets the validation summary render even when the form is not editable.
        /// </summary>
        [Parameter] public bool ShowErrors { get; set; } = true;

        /// <summary>
        /// Source of the project fields, their display area unit and the timeline commencement
        /// date, used by the general and milk tabs.
        /// </summary>
        [Parameter] public ProjectDesignReviewPlan ProjectDesignReviewPlan { get; set; } = new();
        /// <summary>
        /// Forwarded to GeneralView along with the assessment's own fields.
        /// </summary>
        [Parameter] public List<GhgField> GhgSelectedField { get; set; } = new();

        /// <summary>
        /// Working copy of the herd sections shown on the herd tab, ordered as in
        /// DairySelect.TitleAndSubtitle. OnSave assigns this list to DairyData.herd_sections, so
        /// blank sections added by OnAddHerd reach the data only at save time.
        /// </summary>
        private List<HerdSectionFormModel> HerdSections { get; set; } = new();
        /// <summary>
        /// Filled by the component reference capture in BuildRenderTree on each render.
        /// </summary>
        private MudTabs tabs = new();
        private string baseURI = string.Empty;
        /// <summary>
        /// Single weight unit shared by the live, sold and purchased weights of all herd sections.
        /// It stays "kg" until a herd section supplies a unit.
        /// </summary>
        private string WeightUnit = "kg";
        /// <summary>
        /// Display text for the fertilisation approach select. A code above zero is matched against
        /// DairySelect.FertilisationApproach by its string form; for example, 2 matches the entry
        /// whose Code is "2". Zero, negative or unmatched codes show an empty string.
        /// </summary>
        private Func<int, string> approach = p => p > 0 ? DairySelect.FertilisationApproach.Where(c => c.Code == p.ToString()).FirstOrDefault()?.Content ?? string.Empty : string.Empty;

        /// <summary>
        /// Feed components split by herd section for the dry-matter-intake layout. Each list is
        /// edited by its own FeedView. OnSave concatenates them back into feed_components in this
        /// field order, milk cows first and nursing cows last.
        /// </summary>
        private List<FeedComponentFormModel> milkFeedComponents = new();
        private List<FeedComponentFormModel> dairyFeedComponents = new();
        private List<FeedComponentFormModel> meatFeedComponents = new();
        private List<FeedComponentFormModel> heifersFeedComponents = new();
        private List<FeedComponentFormModel> dryFeedComponents = new();
        private List<FeedComponentFormModel> nursingFeedComponents = new();

        /// <summary>
        /// Code/label pairs for herd sections that have animals, handed to ManureView. Labels are
        /// expanded for known phases in OnParametersSet; codes stay as the raw phase so
        /// OnRemoveHerd can match them.
        /// </summary>
        private List<SelectModel> animalCategory = new();

        /// <summary>
        /// Runs on every parameter update. Each merge below checks Contains or Any before adding,
        /// so items already copied on an earlier run are not added twice. Items removed from
        /// DairyData are not removed from the working lists here.
        /// </summary>
        protected override void OnParametersSet()
        {
            // Iterating the title list rather than the data keeps the herd sections in that list's
            // order. Only the first section per phase is taken, and a section whose phase is not
            // in the list is not shown on the herd tab.
            foreach (var title in DairySelect.TitleAndSubtitle)
            {
                var herd = DairyData.herd_sections.Where(c => c.phase == title.Code).FirstOrDefault();
                if (herd != null && !HerdSections.Contains(herd))
                {
                    HerdSections.Add(herd);
                }
            }
            // Only sections with at least one animal get a default grazing entry and a manure
            // category. Sections with zero animals stay on the herd tab but do not appear on the
            // grazing or manure tabs unless already present there.
            foreach (var item in DairyData.herd_sections)
            {
                if (item.animals > 0)
                {
                    var grazingSelectedHerdSection = DairyData.grazing.Select(c => c.herd_section).ToList();
                    // A stocked herd section with no grazing entry gets one with category 2 and
                    // quality 1, so the grazing tab lists every stocked section. An existing entry
                    // for the phase is left unchanged.
                    if (DairyData.grazing == null || !grazingSelectedHerdSection.Contains(item.phase))
                    {

                        DairyData.grazing.Add(new GrazingFormModel
                        {
                            herd_section = item.phase,
                            category = 2,
                            quality = 1
                        });
                    }
                    // Code and Content start as the raw phase. Only Content is rewritten, and only
                    // for the five phases tested below. Other phases, such as nursing cows, keep
                    // the phase as their label.
                    SelectModel animalSelect = new SelectModel
                    {
                        Code = item.phase,
                        Content = item.phase
                    };
                    if (!animalCategory.Any(x => x.Code == animalSelect.Code))
                    {
                        if (animalSelect.Code == "Milk cows")
                        {
                            animalSelect.Content = "Milk cows (lactating dairy cows)";
                        }
                        if (animalSelect.Code == "Dairy calves")
                        {
                            animalSelect.Content = "Dairy Calves (0 - 1 year for replacement of dairy cows)";
                        }
                        if (animalSelect.Code == "Meat calves")
                        {
                            animalSelect.Content = "Meat calves (0 - 1 year for beef production)";
                        }
                        if (animalSelect.Code == "Heifers")
                        {
                            animalSelect.Content = "Heifers (1 year until first calving)";
                        }
                        if (animalSelect.Code == "Dry cows")
                        {
                            animalSelect.Content = "Dry cows (non - lactating dairy cows)";
                        }
                        animalCategory.Add(animalSelect);
                    }
                }
            }
            animalCategory = animalCategory.Distinct().ToList();

            // Each feed component goes to the list matching its herd_section. A component with any
            // other or an empty herd_section lands in none of the six lists, so a dry-matter save,
            // which rebuilds feed_components from those lists, leaves it out.
            foreach (var item1 in DairyData.feed_components)
            {
                if (item1.herd_section == "Milk cows" && !milkFeedComponents.Contains(item1))
                {
                    milkFeedComponents.Add(item1);
                }
                else if (item1.herd_section == "Dairy calves" && !dairyFeedComponents.Contains(item1))
                {
                    dairyFeedComponents.Add(item1);
                }
                else if (item1.herd_section == "Meat calves" && !meatFeedComponents.Contains(item1))
                {
                    meatFeedComponents.Add(item1);
                }
                else if (item1.herd_section == "Heifers" && !heifersFeedComponents.Contains(item1))
                {
                    heifersFeedComponents.Add(item1);
                }
                else if (item1.herd_section == "Dry cows" && !dryFeedComponents.Contains(item1))
                {
                    dryFeedComponents.Add(item1);
                }
                else if (item1.herd_section == "Nursing / suckling cows" && !nursingFeedComponents.Contains(item1))
                {
                    nursingFeedComponents.Add(item1);
                }
            }

            // The unit is taken from the first herd section. If that unit is null, WeightUnit
            // becomes empty, the check below only overwrites it with a non-empty unit, and
            // OnWeightUnitValueChanged then returns early.
            if (DairyData.herd_sections.Count() > 0)
            {
                WeightUnit = DairyData.herd_sections.FirstOrDefault()?.live_weight.Unit ?? string.Empty;
            }

            // Only the stored value "dmi" selects dry matter intake. Any other or missing value
            // selects average feed and is rewritten to "average", so after this step feed_approach
            // is always one of those two strings. Neither branch clears the other flag.
            if (!string.IsNullOrEmpty(DairyData.general.feed_approach) && DairyData.general.feed_approach == "dmi")
            {
                IsDryMatter = true;
            }
            else
            {
                IsAverageFeed = true;
                DairyData.general.feed_approach = "average";
            }

            if (DairyData.herd_sections.Count > 0)
            {
                var herdSection = DairyData.herd_sections.FirstOrDefault();

                if (herdSection != null && !string.IsNullOrEmpty(herdSection.phase) && !string.IsNullOrEmpty(herdSection.live_weight.Unit))
                {
                    WeightUnit = herdSection.live_weight.Unit;
                }
            }
            // Pushes the chosen unit onto every herd section's live, sold and purchased weights so
            // all three agree.
            OnWeightUnitValueChanged(WeightUnit);
            // Fills the stored summaries for tabs 1 to 7, so existing data shows its errors as
            // soon as those tabs are opened.
            ValidateTabs();
            StateHasChanged();
        }
        private int tabIndex;
        private bool isOpenPopover = false;

        /// <summary>
        /// Handles both the initial sync and the herd tab's unit select. Only the unit labels
        /// change; numeric weights stay as entered, which the select's tooltip also tells the user.
        /// An empty value is ignored, so a missing unit cannot blank the labels.
        /// </summary>
        private void OnWeightUnitValueChanged(string value)
        {
            if (string.IsNullOrEmpty(value))
                return;

            WeightUnit = value;
            if (DairyData.herd_sections.Count() > 0)
            {
                DairyData.herd_sections.ToList().ForEach(s =>
                {
                    s.live_weight.Unit = WeightUnit;
                    s.sold_weight.Unit = WeightUnit;
                    s.purchased_weight.Unit = WeightUnit;
                });
            }
        }
        /// <summary>
        /// Called for its side effect: each GetValidationSummary call stores that tab's summary on
        /// DairyData. Enumerable.Range(1, 7) yields the tab ids 1 to 7. The general tab's summary
        /// is built when saving on tab 0.
        /// </summary>
        public void ValidateTabs()
        {
            var tabIndices = Enumerable.Range(1, 7);
            foreach (var tabIndex in tabIndices)
            {
                var errors = GetValidationSummary(tabIndex);
            }
        }

        #region Validation

        /// <summary>
        /// Validator instances created once and reused for every GetValidationSummary call.
        /// grazingListValidator is given the whole DairyData; each of the others is given a single
        /// section or list.
        /// </summary>
        private DairyDataFormModel.DairyDataValidator dairyDataValidator = new DairyDataFormModel.DairyDataValidator();
        private FarmFormModel.FarmFormValidator farmFormValidator = new FarmFormModel.FarmFormValidator();
        private FeedAdditiveFormModel.FeedAdditiveListValidator feedAdditiveValidator = new FeedAdditiveFormModel.FeedAdditiveListValidator();
        private MilkProductionFormModel.MilkProductionValidator milkProductionValidator = new MilkProductionFormModel.MilkProductionValidator();
        private HerdSectionFormModel.HerdSectionListValidator herdSectionListValidator = new HerdSectionFormModel.HerdSectionListValidator();
        private GrazingFormModel.GrazingDairyListValidator grazingListValidator = new GrazingFormModel.GrazingDairyListValidator();
        private FertiliserFormModel.FertiliserListValidator fertiliserListValidator = new FertiliserFormModel.FertiliserListValidator();
        private FeedComponentFormModel.FeedComponentListValidator feedComponentListValidator = new FeedComponentFormModel.FeedComponentListValidator();
        private ManureFormModel.ManureListValidator manureListValidator = new ManureFormModel.ManureListValidator();
        private BeddingFormModel.BeddingListValidator beddingListValidator = new BeddingFormModel.BeddingListValidator();
        private DirectEnergyFormModel.DirectEnergyListValidator directEnergyListValidator = new DirectEnergyFormModel.DirectEnergyListValidator();
        private TransportFormModel.TransportListValidator transportListValidator = new TransportFormModel.TransportListValidator();
        /// <summary>
        /// Which feed layout is active. OnParametersSet sets one of them from feed_approach, and
        /// ShowDryMatter and ShowAverageFeed switch them as a pair. CheckFeedValidation treats both
        /// false as no method chosen and both true as nothing to check.
        /// </summary>
        private bool IsDryMatter;
        private bool IsAverageFeed;
        /// <summary>
        /// Validates one tab and maps FluentValidation failures to PropertyName/ErrorMessage pairs.
        /// The result is stored on that tab's DairyData summary property, with DistinctBy keeping
        /// only the first error for each message text. BuildRenderTree later shows the stored list
        /// for the active tab. An id outside 0 to 7 returns an empty list and stores nothing.
        /// OnSave tests the returned list to decide whether to save.
        /// </summary>
        private List<ValidationSummaryFormModel> GetValidationSummary(int tabId)
        {
            List<ValidationSummaryFormModel> ValidationSummary = new List<ValidationSummaryFormModel>();
            switch (tabId)
            {
                // Tab 0: with no selected fields, the only error is the field message. Farm
                // validation runs only when at least one field exists.
                case 0:
                    DairyData.GeneralValidationSummary = new List<ValidationSummaryFormModel>();

                    if (!DairyGhg.Fields.Any())
                    {
                        var ValidationSummaryItem = new ValidationSummaryFormModel
                        {
                            PropertyName = "fieldList",
                            ErrorMessage = "At least one field should be selected."
                        };
                        DairyData.GeneralValidationSummary.Add(ValidationSummaryItem);
                        ValidationSummary.Add(ValidationSummaryItem);
                    }

                    if (DairyGhg.Fields.Count > 0)
                    {
                        // The farm errors replace the list, so in this branch the returned and
                        // stored lists hold only farm errors.
                        ValidationSummary = farmFormValidator.Validate(DairyData.farm).Errors.Select(x => new ValidationSummaryFormModel
                        {
                            PropertyName = x.PropertyName,
                            ErrorMessage = x.ErrorMessage
                        }).ToList();
                        ValidationSummary.AddRange(ValidationSummary);
                        DairyData.GeneralValidationSummary = ValidationSummary.DistinctBy(c => c.ErrorMessage).ToList();
                    }
                    break;
                case 1:
                    // Tabs 1 and 2 each run a single validator. The returned list can hold
                    // repeated messages, while the stored one cannot.
                    ValidationSummary = milkProductionValidator.Validate(DairyData.milk_production).Errors.Select(x => new ValidationSummaryFormModel
                    {
                        PropertyName = x.PropertyName,
                        ErrorMessage = x.ErrorMessage
                    }).ToList();
                    DairyData.MilkValidationSummary = ValidationSummary.DistinctBy(c => c.ErrorMessage).ToList();
                    break;

                case 2:
                    ValidationSummary = herdSectionListValidator.Validate(DairyData.herd_sections).Errors.Select(x => new ValidationSummaryFormModel
                    {
                        PropertyName = x.PropertyName,
                        ErrorMessage = x.ErrorMessage
                    }).ToList();
                    DairyData.HerdValidationSummary = ValidationSummary.DistinctBy(c => c.ErrorMessage).ToList();
                    break;

                case 3:
                    // Tab 3 combines grazing errors, checked against the whole DairyData, with
                    // fertiliser errors. When both give the same message, the grazing entry is
                    // kept because it comes first.
                    var grazingValidationSummary = grazingListValidator.Validate(DairyData).Errors.Select(x => new ValidationSummaryFormModel
                    {
                        PropertyName = x.PropertyName,
                        ErrorMessage = x.ErrorMessage
                    }).ToList();

                    var fertiliserValidationSummary = fertiliserListValidator.Validate(DairyData.fertilisers).Errors.Select(x => new ValidationSummaryFormModel
                    {
                        PropertyName = x.PropertyName,
                        ErrorMessage = x.ErrorMessage
                    }).ToList();

                    ValidationSummary.AddRange(grazingValidationSummary);
                    ValidationSummary.AddRange(fertiliserValidationSummary);
                    DairyData.GrazingValidationSummary = ValidationSummary.DistinctBy(c => c.ErrorMessage).ToList();
                    break;

                case 4:
                    // Tab 4 first checks the chosen feed method and the additives. The feed
                    // component validator runs only when those give no errors, so component-level
                    // errors appear once the method-level ones are cleared.
                    ValidationSummary = CheckFeedValidation();
                    ValidationSummary.AddRange(feedAdditiveValidator.Validate(DairyData.feed_additives).Errors.Select(x => new ValidationSummaryFormModel
                    {
                        PropertyName = x.PropertyName,
                        ErrorMessage = x.ErrorMessage
                    }).ToList());
                    if (ValidationSummary.Count > 0)
                    {
                        DairyData.FeedValidationSummary = ValidationSummary.DistinctBy(c => c.ErrorMessage).ToList();
                    }
                    else
                    {
                        ValidationSummary = feedComponentListValidator.Validate(DairyData.feed_components).Errors.Select(x => new ValidationSummaryFormModel
                        {
                            PropertyName = x.PropertyName,
                            ErrorMessage = x.ErrorMessage
                        }).ToList();
                        DairyData.FeedValidationSummary = ValidationSummary.DistinctBy(c => c.ErrorMessage).ToList();
                    }
                    break;

                case 5:
                    // Tab 5 merges manure and bedding errors, manure first, into one summary for
                    // the manure tab.
                    var ValidationSummaryMnaure = manureListValidator.Validate(DairyData.manure).Errors.Select(x => new ValidationSummaryFormModel
                    {
                        PropertyName = x.PropertyName,
                        ErrorMessage = x.ErrorMessage
                    }).ToList();
                    var ValidationSummaryBedding = beddingListValidator.Validate(DairyData.bedding).Errors.Select(x => new ValidationSummaryFormModel
                    {
                        PropertyName = x.PropertyName,
                        ErrorMessage = x.ErrorMessage
                    }).ToList();
                    ValidationSummary.AddRange(ValidationSummaryMnaure);
                    ValidationSummary.AddRange(ValidationSummaryBedding);
                    DairyData.ManureValidationSummary = ValidationSummary.DistinctBy(c => c.ErrorMessage).ToList();
                    break;
                case 6:
                    // Tabs 6 and 7 each validate one list, the energy entries and the transport
                    // entries.
                    ValidationSummary = directEnergyListValidator.Validate(DairyData.direct_energy).Errors.Select(x => new ValidationSummaryFormModel
                    {
                        PropertyName = x.PropertyName,
                        ErrorMessage = x.ErrorMessage
                    }).ToList();
                    DairyData.EnergyValidationSummary = ValidationSummary.DistinctBy(c => c.ErrorMessage).ToList();
                    break;
                case 7:
                    ValidationSummary = transportListValidator.Validate(DairyData.transport).Errors.Select(x => new ValidationSummaryFormModel
                    {
                        PropertyName = x.PropertyName,
                        ErrorMessage = x.ErrorMessage
                    }).ToList();
                    DairyData.TransportValidationSummary = ValidationSummary.DistinctBy(c => c.ErrorMessage).ToList();
                    break;
            }
            return ValidationSummary;
        }

        /// <summary>
        /// Receives the selected field names from GeneralView. It joins them with commas into the
        /// milk production name, so ["North", "East"] gives "North,East". The grazing area becomes
        /// the summed ComputedArea of the matching project fields, converted from square metres to
        /// acres when DisplayUnit is "acre" and to hectares otherwise. For example, 20000 square
        /// metres becomes 2 ha. Names with no matching field add nothing; if none match, the unit
        /// stays empty. An empty list changes nothing.
        /// </summary>
        private void SetAssessmentName(List<string> values)
        {
            if (values.Count > 0)
            {
                DairyData.milk_production.name = string.Join(",", values);
                double valueGrazing = 0;
                // Reset first so the area reflects only the current selection, not an earlier one.
                DairyData.general.grazing_area.Value = 0;
                DairyData.general.grazing_area.Unit = string.Empty;
                foreach (var selectedField in values)
                {
                    var field = ProjectDesignReviewPlan.ProjectArea.Fields.FirstOrDefault(x => x.Name == selectedField);
                    if (field is not null)
                    {
                        valueGrazing += field.ComputedArea;
                        DairyData.general.grazing_area.Unit = ProjectDesignReviewPlan.ProjectArea.DisplayUnit;
                    }
                }
                if (ProjectDesignReviewPlan.ProjectArea.DisplayUnit == "acre") { DairyData.general.grazing_area.Value = AreaUnitConverter.SqmToAcre(valueGrazing); }
                else { DairyData.general.grazing_area.Value = AreaUnitConverter.SqmToHectare(valueGrazing); }
            }
        }

        /// <summary>
        /// Checks the feed method choice. With both flags false, it asks for a method. Average only
        /// needs at least one component in feed_components. Dry matter only needs at least one
        /// component, no fewer components than stocked herd sections, and a component for each
        /// stocked section; only the first uncovered section is reported. With both flags true,
        /// nothing is checked.
        /// </summary>
        private List<ValidationSummaryFormModel> CheckFeedValidation()
        {
            List<ValidationSummaryFormModel> ValidationSummary = new List<ValidationSummaryFormModel>();
            if (!IsAverageFeed && !IsDryMatter)
            {
                ValidationSummary.Add(new ValidationSummaryFormModel
                {
                    ErrorMessage = "If you know dry matter intake (DMI) values, select the first method. Otherwise, select the second method"
                });
            }
            else if (IsAverageFeed && !IsDryMatter)
            {
                if (DairyData.feed_components.Count == 0)
                {
                    ValidationSummary.Add(new ValidationSummaryFormModel
                    {
                        ErrorMessage = "Require at least one feed component"
                    });
                }

            }
            else if (!IsAverageFeed && IsDryMatter)
            {
                if (DairyData.feed_components.Count == 0)
                {
                    ValidationSummary.Add(new ValidationSummaryFormModel
                    {
                        ErrorMessage = "Require at least one feed component"
                    });
                }
                else
                {
                    // Example: Milk cows with 40 animals, Heifers with 15 and Dry cows with 0 give
                    // sections [Milk cows, Heifers]. Two Milk cows components pass the count
                    // check, since 2 is not more than 2. Heifers is not in the intersection, so
                    // "Require entry for Heifers" is added and the loop stops.
                    var sections = DairyData.herd_sections.Where(c => c.animals > 0).Select(c => c.phase).ToList();
                    if (sections.Count > DairyData.feed_components.Count)
                    {
                        ValidationSummary.Add(new ValidationSummaryFormModel
                        {
                            ErrorMessage = "Require at least one entry per animal category in herd"
                        });
                    }
                    var feedSections = DairyData.feed_components.Select(c => c.herd_section).ToList();

                    var combinedSections = sections.Intersect(feedSections).ToList();
                    foreach (var item in sections)
                    {
                        if (!combinedSections.Contains(item))
                        {
                            ValidationSummary.Add(new ValidationSummaryFormModel
                            {
                                ErrorMessage = $"Require entry for {item}"
                            });
                            break;
                        }
                    }
                }
            }
            return ValidationSummary;
        }

        #endregion

        #region Action
        /// <summary>
        /// Bound to the save button. The order matters: the working herd list and, in dry-matter
        /// mode, the six per-section feed lists are written into DairyData before validation, so
        /// validation sees what the user edited. Only the active tab is validated, and errors stop
        /// the save.
        /// </summary>
        private async Task OnSave()
        {
            DairyData.herd_sections = HerdSections;
            if (IsDryMatter)
            {
                // A fresh list, so the per-section lists fully replace the earlier contents. In
                // average mode, feed_components is edited directly and left as it is.
                DairyData.feed_components = new List<FeedComponentFormModel>();
                DairyData.feed_components.AddRange(milkFeedComponents);
                DairyData.feed_components.AddRange(dairyFeedComponents);
                DairyData.feed_components.AddRange(meatFeedComponents);
                DairyData.feed_components.AddRange(heifersFeedComponents);
                DairyData.feed_components.AddRange(dryFeedComponents);
                DairyData.feed_components.AddRange(nursingFeedComponents);
            }
            // Also refreshes the active tab's stored summary, which is what BuildRenderTree
            // displays.
            var errors = GetValidationSummary(tabIndex);

            if (errors.Count > 0)
            {
                // Re-renders so the summary just stored for this tab appears. The assessment is
                // not converted or reported to the parent.
                StateHasChanged();
                return;
            }
            // Converts the form model to the stored entity before OnChange is raised, so the
            // parent sees the new data.
            DairyGhg.DairyData = DairyData.ToDbEntity();
            await OnChange.InvokeAsync();
            // Moves to the next tab except on the last one (7). This matches the "Save" versus
            // "Save & Continue" button text.
            if (tabIndex != 7)
            {
                tabIndex++;
                StateHasChanged();
            }
        }
        private void OnDeleteClick()
        {
            // Toggles the delete confirmation popover. Deletion itself happens only through
            // OnDeleteGHG.
            isOpenPopover = !isOpenPopover;
            this.StateHasChanged();
        }
        private async void OnDeleteGHG()
        {
            await OnDelete.InvokeAsync();
        }
        public void OnAddTransport()
        {
            // Transport, fertiliser and energy add handlers append a blank entry; the button's
            // event callback re-renders the component afterwards.
            DairyData.transport.Add(new TransportFormModel());
        }
        public void OnRemoveTransport(TransportFormModel transport)
        {
            // The remove handlers are passed to child views as plain Actions, so the explicit
            // StateHasChanged makes the list re-render.
            DairyData.transport.Remove(transport);
            StateHasChanged();
        }

        /// <summary>
        /// Runs on every tab header click, wired in AddTabPanel.
        /// </summary>
        private async void ShowGHGResult()
        {
            if (tabIndex != 0)
            {
                await OnShowResult.InvokeAsync(false);
            }
            else
            {
                await OnShowResult.InvokeAsync(true);
            }
        }
        public void OnAddFertiliser()
        {
            // New fertiliser entries start with RequiresMethodValidation set to false.
            DairyData.fertilisers.Add(new FertiliserFormModel() { RequiresMethodValidation = false });
        }
        public void OnRemovedFertiliser(FertiliserFormModel fertiliser)
        {
            DairyData.fertilisers.Remove(fertiliser);
            StateHasChanged();
        }
        public void OnAddDirectEnergy()
        {
            // New energy entries start with RequiresCategoryValidation set to false.
            DairyData.direct_energy.Add(new DirectEnergyFormModel() { RequiresCategoryValidation = false });
        }
        public void OnRemovedDirectEnergy(DirectEnergyFormModel directEnergy)
        {
            DairyData.direct_energy.Remove(directEnergy);
            StateHasChanged();
        }
        /// <summary>
        /// Called from the dry-matter checkbox click. It sets both flags so only one layout shows,
        /// and records "dmi", the value OnParametersSet reads back.
        /// </summary>
        public void ShowDryMatter()
        {
            IsDryMatter = true;
            IsAverageFeed = false;
            DairyData.general.feed_approach = "dmi";
        }
        /// <summary>
        /// The counterpart for average feed. It records "average", so a reload restores this
        /// layout.
        /// </summary>
        public void ShowAverageFeed()
        {
            IsAverageFeed = true;
            IsDryMatter = false;
            DairyData.general.feed_approach = "average";
        }
        /// <summary>
        /// Removes the section from both herd lists, the first grazing entry for its phase, and its
        /// manure category. Feed components for the phase stay in their lists.
        /// </summary>
        private void OnRemoveHerd(HerdSectionFormModel e)
        {
            DairyData.herd_sections.Remove(e);
            var selectedgrazing = DairyData.grazing.Where(c => c.herd_section == e.phase).FirstOrDefault();
            if (selectedgrazing != null) { DairyData.grazing.Remove(selectedgrazing); }
            HerdSections.Remove(e);
            var selectedAnimalCategory = animalCategory.Where(p => p.Code == e.phase).FirstOrDefault();
            if (selectedAnimalCategory != null) animalCategory.Remove(selectedAnimalCategory);
            StateHasChanged();
        }

        #endregion

        #region Render
        /// <summary>
        /// Adds a blank section only to the working list. It reaches DairyData.herd_sections on
        /// save.
        /// </summary>
        public void OnAddHerd()
        {
            HerdSections.Add(new HerdSectionFormModel());
            StateHasChanged();
        }

        /// <summary>
        /// Feed additive, manure and bedding add handlers append a blank entry directly to
        /// DairyData.
        /// </summary>
        private void OnAddFeedAdditives()
        {
            DairyData.feed_additives.Add(new FeedAdditiveFormModel());
        }
        public void OnRemoveFeedAdditives(FeedAdditiveFormModel FeedAdditive)
        {
            DairyData.feed_additives.Remove(FeedAdditive);
            StateHasChanged();
        }

        private void OnAddManures()
        {
            DairyData.manure.Add(new ManureFormModel());
        }
        public void OnRemoveManures(ManureFormModel Manure)
        {
            DairyData.manure.Remove(Manure);
            StateHasChanged();
        }

        private void OnAddBedding()
        {
            DairyData.bedding.Add(new BeddingFormModel());
        }
        public void OnRemoveBedding(BeddingFormModel Bedding)
        {
            DairyData.bedding.Remove(Bedding);
            StateHasChanged();
        }
        #endregion

        #region Layout
        /// <summary>
        /// Builds the tab strip, the active tab's validation summary and the footer buttons. Fixed
        /// sequence numbers let Blazor match elements between renders. The helpers open regions so
        /// nested content can restart its numbering at 0.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudTabs>(0);
            builder.AddAttribute(1, "Class", "pa-6");
            builder.AddAttribute(2, "Rounded", true);
            builder.AddAttribute(3, "MinimumTabWidth", "80px");
            builder.AddAttribute(4, "PrevIcon", Icons.Material.Filled.SkipPrevious);
            builder.AddAttribute(5, "NextIcon", Icons.Material.Filled.SkipNext);
            // ActivePanelIndex and its change callback keep tabIndex in step with the visible tab.
            // OnSave, the summary switch and the button text all depend on tabIndex.
            builder.AddAttribute(6, "ActivePanelIndex", tabIndex);
            builder.AddAttribute(7, "ActivePanelIndexChanged", EventCallback.Factory.Create<int>(this, value => tabIndex = value));
            // Panel order and ids 0 to 7 match the case numbers in GetValidationSummary and in the
            // summary switch below.
            builder.AddAttribute(8, "ChildContent", (RenderFragment)(panels =>
            {
                AddTabPanel(panels, 0, "GENERAL", 0, BuildGeneralTab);
                AddTabPanel(panels, 1, "MILK", 1, BuildMilkTab);
                AddTabPanel(panels, 2, "HERD", 2, panel => AddGrid(panel, 0, BuildHerdGrid, "mb-3 mt-8", Justify.Center));
                AddTabPanel(panels, 3, "GRAZING", 3, panel => AddGrid(panel, 0, BuildGrazingGrid, "mt-8"));
                AddTabPanel(panels, 4, "FEED", 4, panel => AddGrid(panel, 0, BuildFeedGrid, "mt-8", Justify.Center));
                AddTabPanel(panels, 5, "MANURE", 5, panel =>
                {
                    AddGrid(panel, 0, BuildManureGrid, "mt-8");
                    AddGrid(panel, 1, BuildBeddingGrid);
                });
                AddTabPanel(panels, 6, "ENERGY & PROCESSING", 6, panel => AddGrid(panel, 0, BuildEnergyGrid));
                AddTabPanel(panels, 7, "TRANSPORT", 7, panel => AddGrid(panel, 0, BuildTransportGrid, "mt-8"));
            }));
            // Keeps tabs pointing at the MudTabs instance from the latest render.
            builder.AddComponentReferenceCapture(9, component => tabs = (MudTabs)component);
            builder.CloseComponent();

            // Shows the summary stored by the last GetValidationSummary call for the active tab.
            // It is not recomputed here, so edits change the shown errors only after the next
            // validation.
            if (IsEditable || ShowErrors)
            {
                DairyData.ValidationSummary = new List<ValidationSummaryFormModel>();
                switch (tabIndex)
                {
                    case 0:
                        DairyData.ValidationSummary = DairyData.GeneralValidationSummary;
                        break;
                    case 1:
                        DairyData.ValidationSummary = DairyData.MilkValidationSummary;
                        break;
                    case 2:
                        DairyData.ValidationSummary = DairyData.HerdValidationSummary;
                        break;
                    case 3:
                        DairyData.ValidationSummary = DairyData.GrazingValidationSummary;
                        break;
                    case 4:
                        DairyData.ValidationSummary = DairyData.FeedValidationSummary;
                        break;
                    case 5:
                        DairyData.ValidationSummary = DairyData.ManureValidationSummary;
                        break;
                    case 6:
                        DairyData.ValidationSummary = DairyData.EnergyValidationSummary;
                        break;
                    case 7:
                        DairyData.ValidationSummary = DairyData.TransportValidationSummary;
                        break;
                }
                if (DairyData.ValidationSummary.Count > 0)
                {
                    builder.OpenElement(10, "div");
                    builder.AddAttribute(11, "class", "pa-6 mb-3 mt-3");
                    AddText(builder, 12, Typo.body1, MarkupContent("<strong>Validation Summary</strong>"));
                    foreach (var error in DairyData.ValidationSummary)
                    {
                        builder.OpenComponent<MudText>(13);
                        builder.AddAttribute(14, "Color", Color.Error);
                        builder.AddAttribute(15, "ChildContent", TextContent(error.ErrorMessage));
                        builder.CloseComponent();
                    }
                    builder.CloseElement();
                }
            }

            // Footer row. It holds the save button when the form is editable and, for project
            // owners, a delete button that stays disabled while DairyGhg.Status is null or empty.
            builder.OpenElement(16, "div");
            builder.AddAttribute(17, "class", "pa-6 d-flex justify-space-between");
            if (IsEditable)
            {
                var buttonText = "Save";
                if (tabIndex != 7)
                {
                    buttonText = "Save & Continue";
                }
                builder.OpenComponent<LoadingButton>(18);
                builder.AddAttribute(19, "ButtonType", ButtonType.Button);
                builder.AddAttribute(20, "Variant", Variant.Filled);
                builder.AddAttribute(21, "Color", Color.Primary);
                builder.AddAttribute(22, "OnClickFunc", new Func<Task>(OnSave));
                builder.AddAttribute(23, "Text", buttonText);
                builder.AddAttribute(24, "LoadingText", "Saving");
                builder.CloseComponent();
            }
            if (UserProfile != null && UserProfile.Role == "projectOwner")
            {
                builder.OpenElement(25, "div");
                builder.OpenComponent<LoadingButton>(26);
                builder.AddAttribute(27, "IsDisabled", string.IsNullOrEmpty(DairyGhg.Status));
                builder.AddAttribute(28, "ButtonType", ButtonType.Button);
                builder.AddAttribute(29, "Variant", Variant.Filled);
                builder.AddAttribute(30, "Color", Color.Error);
                builder.AddAttribute(31, "OnClick", EventCallback.Factory.Create<string>(this, OnDeleteClick));
                builder.AddAttribute(32, "Text", "delete");
                builder.AddAttribute(33, "LoadingText", "deleting");
                builder.CloseComponent();
                builder.OpenComponent<GHGPopover>(34);
                // The popover's OnReject is what performs the delete. IsOpenPopoverChanged lets
                // the popover close itself by resetting isOpenPopover.
                builder.AddAttribute(35, "OnReject", EventCallback.Factory.Create(this, OnDeleteGHG));
                builder.AddAttribute(36, "IsOpenPopover", isOpenPopover);
                builder.AddAttribute(37, "IsOpenPopoverChanged", EventCallback.Factory.Create<bool>(this, value => isOpenPopover = value));
                builder.CloseComponent();
                builder.CloseElement();
            }
            builder.CloseElement();
        }

        /// <summary>
        /// GeneralView reports field selections through OnFieldSelect, which updates the milk
        /// production name and the grazing area.
        /// </summary>
        private void BuildGeneralTab(RenderTreeBuilder builder)
        {
            builder.OpenComponent<GeneralView>(0);
            builder.AddAttribute(1, "FormAction", FormAction);
            builder.AddAttribute(2, "GhgSelectedField", GhgSelectedField);
            builder.AddAttribute(3, "GHGType", "Dairy");
            builder.AddAttribute(4, "OnFieldSelect", EventCallback.Factory.Create<List<string>>(this, SetAssessmentName));
            builder.AddAttribute(5, "IsEditable", IsEditable);
            builder.AddAttribute(6, "ProjectDesignReviewPlan", ProjectDesignReviewPlan);
            builder.AddAttribute(7, "GhgFields", DairyGhg.Fields);
            builder.AddAttribute(8, "Farm", DairyData.farm);
            builder.CloseComponent();
        }

        private void BuildMilkTab(RenderTreeBuilder builder)
        {
            // Passes the milk production model itself, so the view edits DairyData in place.
            builder.OpenComponent<MilkProductionView>(0);
            builder.AddAttribute(1, "IsEditable", IsEditable);
            builder.AddAttribute(2, "MilkProduction", DairyData.milk_production);
            builder.AddAttribute(3, "CommencementDate", ProjectDesignReviewPlan.ProjectTimeline.CommencementDate);
            builder.AddAttribute(4, "YearOption", YearOption);
            builder.CloseComponent();
        }

        /// <summary>
        /// Header row holding the title with an info link, an empty spacer, the unit label and the
        /// unit select; then one HerdView per working section.
        /// </summary>
        private void BuildHerdGrid(RenderTreeBuilder builder)
        {
            AddItem(builder, 0, 2, title =>
            {
                title.OpenElement(0, "div");
                title.AddAttribute(1, "class", "d-flex align-items-center");
                AddText(title, 2, Typo.subtitle1, MarkupContent("<b>Herd</b>"));
                AddInfoLink(title, 3, "Counting the average number of animals, by category, for the year can be complicated. There are two approaches you can use, but we recommend NOT to use the snapshot approach if animal numbers vary significantly across the year.<br /><br />(1) Snapshot (only dairy): Estimate the number of each animal category at a point in time, usually in the middle of the reference period.<br />(2) Take the average of your opening and closing stock numbers, by category, for the reference period. For example, if you started the year with 12 milk cows and closed the year with 8, then assume your average is 10 (round up numbers if needed). Another more accurate approach is to estimate the average number of animals present at the end of each month, and then average these numbers for the whole reference period. E.g. if in one year you had a monthly average of 100 calves that stay on-farm for 6 months, assume your annual average is 50.");
                title.CloseElement();
            }, "pb-0 center-content-vertical");
            AddItem(builder, 1, 3, null);
            AddItem(builder, 2, 3, label => AddText(label, 0, Typo.subtitle1, TextContent("Live weight unit")), "ta-right center-content-vertical");
            AddItem(builder, 3, 4, unit =>
            {
                unit.OpenElement(0, "div");
                unit.AddAttribute(1, "class", "d-flex align-items-center");
                unit.OpenComponent<MudSelect<string>>(2);
                unit.AddAttribute(3, "zaldetor-id", "weight_unit_select");
                unit.AddAttribute(4, "ReadOnly", !IsEditable);
                unit.AddAttribute(5, "Placeholder", "Choose weight unit");
                unit.AddAttribute(6, "Value", WeightUnit);
                unit.AddAttribute(7, "Variant", Variant.Text);
                // For points validation at WeightUnit. Value and ValueChanged route edits through
                // OnWeightUnitValueChanged so every herd section's units follow.
                unit.AddAttribute(8, "For", (Expression<Func<string>>)(() => WeightUnit));
                unit.AddAttribute(9, "ValueChanged", EventCallback.Factory.Create<string>(this, OnWeightUnitValueChanged));
                unit.AddAttribute(10, "AnchorOrigin", Origin.BottomCenter);
                unit.AddAttribute(11, "ChildContent", SelectItems(DairySelect.WeightUnit));
                unit.CloseComponent();
                AddInfoTooltip(unit, 12, Placement.Bottom, "width: 200px;", TextContent("Changing the selected unit will not convert data already entered"));
                unit.CloseElement();
            }, "pl-0 pr-0");
            for (var i = 0; i < HerdSections.Count; i++)
            {
                // Copies of the loop variable, so each closure keeps its own index. The fragment
                // runs later, after the loop has finished.
                var index = i;
                var count = i + 1;
                AddItem(builder, 4, 12, herd =>
                {
                    if (HerdSections[index] != null)
                    {
                        // Phases used by the other sections, so the view can keep a phase from
                        // being chosen twice. Sections with the same phase as this one are left
                        // out of the list.
                        var selectedPhases = HerdSections.Where(x => x.phase != HerdSections[index].phase).Select(x => x.phase).ToList();
                        herd.OpenComponent<HerdView>(0);
                        herd.AddAttribute(1, "SelectedPhases", selectedPhases);
                        herd.AddAttribute(2, "Index", count);
                        herd.AddAttribute(3, "DairyData", DairyData);
                        herd.AddAttribute(4, "IsEditable", IsEditable);
                        herd.AddAttribute(5, "HerdSection", HerdSections[index]);
                        herd.AddAttribute(6, "OnRemoveAction", EventCallback.Factory.Create<HerdSectionFormModel>(this, OnRemoveHerd));
                        herd.CloseComponent();
                    }
                });
            }
            // Hidden once there is one section for each entry in TitleAndSubtitle.
            if (IsEditable && HerdSections.Count != DairySelect.TitleAndSubtitle.Count)
            {
                AddAddButton(builder, 5, "Add Herd Animal Category", OnAddHerd);
            }
        }

        private void BuildGrazingGrid(RenderTreeBuilder builder)
        {
            AddItem(builder, 0, 12, title => AddText(title, 0, Typo.h5, MarkupContent("<b>Grazing</b>")));
            AddItem(builder, 1, 12, intro => AddText(intro, 0, Typo.subtitle1, TextContent("Please provide the information to estimate the amount of grazing time, total days and average hours per day during the grazing period and the select the grazing type and grass quality.")));
            var grazingIndex = 0;
            // Only grazing entries tied to a herd section are shown. Here Index is 0-based and
            // counts shown entries only, while the other lists pass 1-based numbers.
            foreach (var grazing in DairyData.grazing)
            {
                if (!string.IsNullOrEmpty(grazing.herd_section))
                {
                    var count = grazingIndex;
                    AddItem(builder, 2, 12, item =>
                    {
                        item.OpenComponent<GrazingView>(0);
                        item.AddAttribute(1, "Index", count);
                        item.AddAttribute(2, "IsEditable", IsEditable);
                        item.AddAttribute(3, "Grazing", grazing);
                        item.AddAttribute(4, "Title", grazing.herd_section);
                        item.CloseComponent();
                    }, "mt-8");
                    grazingIndex++;
                }
            }
            AddItem(builder, 3, 12, header =>
            {
                header.OpenElement(0, "div");
                header.AddAttribute(1, "class", "d-flex align-items-center");
                AddText(header, 2, Typo.subtitle1, MarkupContent("<strong>Grassland fertilisation</strong>"));
                AddInfoLink(header, 3, "Enter data on fertiliser application rate per unit of area.<br />Note1: You can enter inputs by 'fertiliser weight' or by 'units' of the active ingredient, such as units of N (nitrogen).<br />Note2: If there are multiple applications of a unique product in a single month you can aggregate to a single \"Fertiliser application\". But please create a new \"Fertilizer Application\" for each month that a product is applied and use the midpoint of the month as the date of application.<br />Results will be more accurate if each unique application of a product is recorded separately.");
                header.CloseElement();
            }, "mt-8");
            AddItem(builder, 4, 12, notes =>
            {
                AddText(notes, 0, Typo.subtitle1, TextContent("Edit Complete this section for the grazing area used by your dairy herd only."));
                AddText(notes, 1, Typo.subtitle1, TextContent("Enter data on fertiliser application rate per unit of area. Note that you can enter inputs by 'fertiliser weight' OR by 'units' of the active ingredient, such as units of N (nitrogen)."), "mt-5");
                AddText(notes, 2, Typo.subtitle1, TextContent("If your fertiliser type is not listed, you can compose your own, selecting your own values for active ingredients."), "mt-5 mb-3");
            });
            AddItem(builder, 5, 12, approachItem =>
            {
                AddText(approachItem, 0, Typo.subtitle1, TextContent("Fertilisation Approach"));
                approachItem.OpenComponent<MudSelect<int>>(1);
                approachItem.AddAttribute(2, "zaldetor-id", "general_fertilisation_approach_select");
                approachItem.AddAttribute(3, "ReadOnly", !IsEditable);
                approachItem.AddAttribute(4, "Variant", Variant.Text);
                // Binds to the integer fertilisation_approach; approach turns the number back into
                // its label.
                approachItem.AddAttribute(5, "For", (Expression<Func<int>>)(() => DairyData.general.fertilisation_approach));
                approachItem.AddAttribute(6, "ToStringFunc", approach);
                approachItem.AddAttribute(7, "Placeholder", "Choose fertilisation approach");
                approachItem.AddAttribute(8, "AnchorOrigin", Origin.BottomCenter);
                approachItem.AddAttribute(9, "Value", DairyData.general.fertilisation_approach);
                approachItem.AddAttribute(10, "ValueChanged", EventCallback.Factory.Create<int>(this, value => DairyData.general.fertilisation_approach = value));
                approachItem.AddAttribute(11, "ChildContent", (RenderFragment)(items =>
                {
                    foreach (var item in DairySelect.FertilisationApproach)
                    {
                        items.OpenComponent<MudSelectItem<int>>(0);
                        // Item values are the codes parsed to int, the same numbers approach maps
                        // back to labels.
                        items.AddAttribute(1, "Value", int.Parse(item.Code));
                        items.AddAttribute(2, "ChildContent", TextContent(item.Content));
                        items.CloseComponent();
                    }
                }));
                approachItem.CloseComponent();
            });
            AddItem(builder, 6, 12, label => AddText(label, 0, Typo.subtitle1, TextContent("Grassland area")), "pb-0");
            AddItem(builder, 7, 6, area =>
            {
                area.OpenComponent<MudNumericField<double>>(0);
                area.AddAttribute(1, "zaldetor-id", "general_grazing_area_value_input");
                // The numeric field limits the area to 1 through 99999. SetAssessmentName writes
                // the value directly, outside those limits.
                area.AddAttribute(2, "Min", 1d);
                area.AddAttribute(3, "Max", 99999d);
                area.AddAttribute(4, "For", (Expression<Func<double>>)(() => DairyData.general.grazing_area.Value));
                area.AddAttribute(5, "ReadOnly", !IsEditable);
                area.AddAttribute(6, "HideSpinButtons", true);
                area.AddAttribute(7, "Variant", Variant.Text);
                area.AddAttribute(8, "Value", DairyData.general.grazing_area.Value);
                area.AddAttribute(9, "ValueChanged", EventCallback.Factory.Create<double>(this, value => DairyData.general.grazing_area.Value = value));
                area.CloseComponent();
            }, "pt-0");
            AddItem(builder, 8, 6, unit =>
            {
                unit.OpenComponent<MudSelect<string>>(0);
                unit.AddAttribute(1, "zaldetor-id", "general_grazing_area_unit_select");
                unit.AddAttribute(2, "ReadOnly", !IsEditable);
                unit.AddAttribute(3, "Variant", Variant.Text);
                unit.AddAttribute(4, "For", (Expression<Func<string>>)(() => DairyData.general.grazing_area.Unit));
                unit.AddAttribute(5, "Placeholder", "Choose grazing area unit");
                unit.AddAttribute(6, "AnchorOrigin", Origin.BottomCenter);
                // Binds Text rather than Value, so the displayed unit follows grazing_area.Unit as
                // set by SetAssessmentName.
                unit.AddAttribute(7, "Text", DairyData.general.grazing_area.Unit);
                unit.AddAttribute(8, "TextChanged", EventCallback.Factory.Create<string>(this, value => DairyData.general.grazing_area.Unit = value));
                unit.AddAttribute(9, "ChildContent", SelectItems(ManureSelect.GrazingAreaUnit));
                unit.CloseComponent();
            }, "pt-0");
            AddItem(builder, 9, 12, note =>
            {
                // The wording depends on the approach code: 1 refers to the grazing area only, any
                // other code to grazing plus forage area.
                if (DairyData.general.fertilisation_approach == 1)
                {
                    AddText(note, 0, Typo.subtitle1, TextContent("Complete this section for the grazing area used by your dairy herd only."));
                }
                else
                {
                    AddText(note, 1, Typo.subtitle1, TextContent("Complete this section for the grassland area used by your dairy herd only. Includes areas used for grazing and forage production."));
                }
            }, "pb-0");
            // Fertiliser entries render 1-based and share OnRemovedFertiliser for removal.
            for (var i = 0; i < DairyData.fertilisers.Count; i++)
            {
                var index = i;
                var count = i + 1;
                AddItem(builder, 10, 12, item =>
                {
                    item.OpenComponent<FertiliserView>(0);
                    item.AddAttribute(1, "GHGType", GHGEnums.Dairy);
                    item.AddAttribute(2, "IsEditable", IsEditable);
                    item.AddAttribute(3, "Fertiliser", DairyData.fertilisers[index]);
                    item.AddAttribute(4, "OnRemoveAction", (Action<FertiliserFormModel>)OnRemovedFertiliser);
                    item.AddAttribute(5, "Index", count);
                    item.CloseComponent();
                });
            }
            if (IsEditable)
            {
                AddAddButton(builder, 11, "Add fertiliser application", OnAddFertiliser);
            }
        }

        /// <summary>
        /// Two checkboxes pick the layout. Dry-matter mode edits the six per-section lists and the
        /// feed additives; average mode edits DairyData.feed_components directly. Both sections
        /// render if both flags are true.
        /// </summary>
        private void BuildFeedGrid(RenderTreeBuilder builder)
        {
            AddItem(builder, 0, 12, intro =>
            {
                AddText(intro, 0, Typo.h5, MarkupContent("<b>Feed</b>"));
                AddText(intro, 1, Typo.subtitle1, TextContent("If your herd is only grazing and eating grass directly off-field, select \"Average feed use for entire herd\" without adding any Feed Components."), "mt-2 mb-1");
                AddText(intro, 2, Typo.subtitle1, TextContent("Otherwise, if you know dry matter intake (DMI) values, select the first method and add the applicable feed components and additives. Else, select the second method, add applicable feed components and the tool will estimate DMI."), "mt-2 mb-1");
            });
            AddItem(builder, 1, 12, dryMatter =>
            {
                AddText(dryMatter, 0, Typo.h6, MarkupContent("<b>Dry matter intake per animal</b>"));
                AddCheckBox(dryMatter, 1, "is_dry_matter_check", ShowDryMatter, IsDryMatter, value => IsDryMatter = value, "Dry matter intake per animal");
            });
            if (IsDryMatter)
            {
                // Each FeedView edits one per-section list. The list is merged into
                // feed_components only when saving in dry-matter mode.
                AddFeedView(builder, 2, milkFeedComponents, "Milk cows");
                AddFeedView(builder, 3, dairyFeedComponents, "Dairy calves");
                AddFeedView(builder, 4, meatFeedComponents, "Meat calves");
                AddFeedView(builder, 5, heifersFeedComponents, "Heifers");
                AddFeedView(builder, 6, dryFeedComponents, "Dry cows");
                AddFeedView(builder, 7, nursingFeedComponents, "Nursing / suckling cows");
                AddItem(builder, 8, 12, additives =>
                {
                    AddText(additives, 0, Typo.h5, MarkupContent("<b>Feed additives</b>"));
                    AddText(additives, 1, Typo.subtitle1, TextContent("Where applicable, enter any feed additive that has been given to an animal category for the purpose of reducing enteric fermentation. The percentage of animal category should not surn to more than 100% for additives given to the same animal category"));
                });
                // Additives are added straight into the grid rather than inside MudItems.
                // Repeating sequence numbers inside a loop is allowed, since Blazor matches them
                // in order.
                for (var i = 0; i < DairyData.feed_additives.Count; i++)
                {
                    var index = i;
                    var count = i + 1;
                    builder.OpenComponent<FeedAdditivesView>(9);
                    builder.AddAttribute(10, "IsEditable", IsEditable);
                    builder.AddAttribute(11, "FeedAdditive", DairyData.feed_additives[index]);
                    builder.AddAttribute(12, "Index", count);
                    builder.AddAttribute(13, "OnRemoveAction", (Action<FeedAdditiveFormModel>)OnRemoveFeedAdditives);
                    builder.CloseComponent();
                }
                if (IsEditable)
                {
                    AddAddButton(builder, 14, "Add feed additive", OnAddFeedAdditives, "mt-3", 12);
                }
            }
            AddItem(builder, 15, 12, average =>
            {
                AddText(average, 0, Typo.h6, MarkupContent("<b>Average feed use for entire herd</b>"));
                AddCheckBox(average, 1, "is_avarage_feed_check", ShowAverageFeed, IsAverageFeed, value => IsAverageFeed = value, "Average feed use for entire herd");
            });
            if (IsAverageFeed)
            {
                // No title is passed, so this view shows neither heading nor DMI subtitle.
                AddFeedView(builder, 16, DairyData.feed_components);
            }
        }

        private void BuildManureGrid(RenderTreeBuilder builder)
        {
            AddItem(builder, 0, 12, title => AddText(title, 0, Typo.h6, MarkupContent("<strong>Manure</strong>")));
            for (var i = 0; i < DairyData.manure.Count; i++)
            {
                var index = i;
                var count = i + 1;
                AddItem(builder, 1, 12, item =>
                {
                    item.OpenComponent<ManureView>(0);
                    // ManureView receives the stocked herd sections built in OnParametersSet, with
                    // their expanded labels.
                    item.AddAttribute(1, "AnimalCategory", animalCategory);
                    item.AddAttribute(2, "IsEditable", IsEditable);
                    item.AddAttribute(3, "Manure", DairyData.manure[index]);
                    item.AddAttribute(4, "Index", count);
                    item.AddAttribute(5, "OnRemoveAction", (Action<ManureFormModel>)OnRemoveManures);
                    item.CloseComponent();
                });
            }
            if (IsEditable)
            {
                AddAddButton(builder, 2, "Add manure management", OnAddManures);
            }
        }

        private void BuildBeddingGrid(RenderTreeBuilder builder)
        {
            AddItem(builder, 0, 12, title => AddText(title, 0, Typo.h6, MarkupContent("<strong>5.1 Bedding</strong>")), "mt-8");
            for (var i = 0; i < DairyData.bedding.Count; i++)
            {
                var index = i;
                var count = i + 1;
                AddItem(builder, 1, 12, item =>
                {
                    item.OpenComponent<BeddingView>(0);
                    item.AddAttribute(1, "IsEditable", IsEditable);
                    item.AddAttribute(2, "Bedding", DairyData.bedding[index]);
                    item.AddAttribute(3, "Index", count);
                    item.AddAttribute(4, "OnRemoveAction", (Action<BeddingFormModel>)OnRemoveBedding);
                    item.CloseComponent();
                });
            }
            if (IsEditable)
            {
                AddAddButton(builder, 2, "Add Bedding Management", OnAddBedding);
            }
        }

        private void BuildEnergyGrid(RenderTreeBuilder builder)
        {
            AddItem(builder, 0, 12, intro =>
            {
                AddText(intro, 0, Typo.h6, MarkupContent("<strong>Energy use</strong>"));
                AddText(intro, 1, Typo.subtitle1, TextContent("Select the source of energy and enter the amount used during your one year reference period."), "mt-2 mb-1");
                AddText(intro, 2, Typo.subtitle1, TextContent("Include energy (fuel/electricity) used in the production of grass crops (grazing areas, hay, silage). Energy used in the production of non-grass crops grown on farm and entered in the Cool Farm Tool, is included in the Cool Farm Tool crop footprint and thus should NOT be included here"), "mt-2 mb-1");
            }, "mt-8");
            for (var i = 0; i < DairyData.direct_energy.Count; i++)
            {
                var index = i;
                var count = i + 1;
                // Each entry is marked as dairy every time the grid renders, before being handed
                // to its view.
                DairyData.direct_energy[index].isDairy = true;
                AddItem(builder, 1, 12, item =>
                {
                    item.OpenComponent<DirectEnergyView>(0);
                    item.AddAttribute(1, "GHGType", GHGEnums.Dairy);
                    item.AddAttribute(2, "IsEditable", IsEditable);
                    item.AddAttribute(3, "DirectEnergy", DairyData.direct_energy[index]);
                    item.AddAttribute(4, "Index", count);
                    item.AddAttribute(5, "OnRemoveAction", (Action<DirectEnergyFormModel>)OnRemovedDirectEnergy);
                    item.CloseComponent();
                });
            }
            if (IsEditable)
            {
                AddAddButton(builder, 2, "Add Energy Usage", OnAddDirectEnergy, "mt-3", 12);
            }
        }

        private void BuildTransportGrid(RenderTreeBuilder builder)
        {
            AddItem(builder, 0, 12, title =>
            {
                AddText(title, 0, Typo.h5, MarkupContent("<b>7. Transport</b>"));
                AddInfoTooltip(title, 1, Placement.Top, "width: 450px;", MarkupContent("Examples of inbound transport include fertiliser, pesticides, and seeds moved from the point of purchase to your growing area. Include transport even if you do not own or operate the vehicles. <br><br> You should decide up to which point you include outbound transportation. If your assessment is to 'farm gate' only, then outbound transportation of goods can be excluded. Generally, good practice includes outbound transportation of crop and co-products to the next destination, such as 'to elevator/processor' or 'to point of sale'.<br><br> Beware double counting. If you have added fuel data for goods transportation on the previous tab, do not enter transport data here."), "text-align: left;");
            }, "d-flex flex-row align-center");
            AddItem(builder, 1, 12, intro => AddText(intro, 0, Typo.subtitle1, TextContent("Inbound transportation of inputs - such as feed from the mill, or fertiliser from the merchant - to your farm should be included. It is good practice to also include outbound transportation of finished products to the processing site."), "mb-2"));
            // Divider between the tab introduction and the transport list header.
            builder.OpenComponent<MudDivider>(2);
            builder.AddAttribute(3, "Class", "my-2");
            builder.CloseComponent();
            AddItem(builder, 4, 12, header =>
            {
                header.OpenElement(0, "div");
                header.AddAttribute(1, "class", "d-flex flex-row align-center");
                AddText(header, 2, Typo.h6, MarkupContent("<strong>Transport</strong>"));
                AddInfoTooltip(header, 3, Placement.Top, "width: 450px;", TextContent("Transport data can be entered for every journey, or multiple journeys can be combined if preferred. For example, if 2 tonnes of fertiliser are transported 20km by heavy goods vehicle five times, you can enter: HGV, 10 tonnes, 20km."), "text-align: left;");
                header.CloseElement();
                AddText(header, 4, Typo.subtitle1, TextContent("For each transportation mode, calculate or estimate the weight of goods and distances transported. You may have to allocate bulk or shared transport, in which case add User notes on how this was done."), "mb-2");
            });
            for (var i = 0; i < DairyData.transport.Count; i++)
            {
                var index = i;
                var count = i + 1;
                AddItem(builder, 5, 12, item =>
                {
                    item.OpenComponent<TransportView>(0);
                    item.AddAttribute(1, "IsEditable", IsEditable);
                    item.AddAttribute(2, "Transport", DairyData.transport[index]);
                    item.AddAttribute(3, "Index", count);
                    item.AddAttribute(4, "OnRemoveAction", (Action<TransportFormModel>)OnRemoveTransport);
                    item.CloseComponent();
                });
            }
            if (IsEditable)
            {
                AddAddButton(builder, 6, "Add transport", OnAddTransport);
            }
        }

        /// <summary>
        /// Each panel sits in its own region so its content builders can reuse sequence numbers
        /// starting at 0. ID is boxed so it is passed as object.
        /// </summary>
        private void AddTabPanel(RenderTreeBuilder builder, int sequence, string text, int id, RenderFragment content)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MudTabPanel>(0);
            builder.AddAttribute(1, "Text", text);
            builder.AddAttribute(2, "ID", (object)id);
            builder.AddAttribute(3, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ShowGHGResult));
            builder.AddAttribute(4, "ChildContent", content);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// The optional class and justify are set only when given; otherwise the grid's own
        /// defaults apply.
        /// </summary>
        private static void AddGrid(RenderTreeBuilder builder, int sequence, RenderFragment content, string? cssClass = null, Justify? justify = null)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MudGrid>(0);
            if (cssClass != null)
                builder.AddAttribute(1, "Class", cssClass);
            if (justify.HasValue)
                builder.AddAttribute(2, "Justify", justify.Value);
            builder.AddAttribute(3, "ChildContent", content);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// lg is always set; md, class and content only when given. Null content gives an empty
        /// column used as a spacer, as in the herd header row.
        /// </summary>
        private static void AddItem(RenderTreeBuilder builder, int sequence, int lg, RenderFragment? content, string? cssClass = null, int? md = null)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MudItem>(0);
            if (md.HasValue)
                builder.AddAttribute(1, "md", md.Value);
            builder.AddAttribute(2, "lg", lg);
            if (cssClass != null)
                builder.AddAttribute(3, "Class", cssClass);
            if (content != null)
                builder.AddAttribute(4, "ChildContent", content);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        private static void AddText(RenderTreeBuilder builder, int sequence, Typo typo, RenderFragment content, string? cssClass = null)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MudText>(0);
            if (cssClass != null)
                builder.AddAttribute(1, "Class", cssClass);
            builder.AddAttribute(2, "Typo", typo);
            builder.AddAttribute(3, "ChildContent", content);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// TextContent writes plain text, which Blazor encodes. MarkupContent inserts raw HTML and,
        /// in this file, only receives fixed strings.
        /// </summary>
        private static RenderFragment TextContent(string text) => builder => builder.AddContent(0, text);

        private static RenderFragment MarkupContent(string markup) => builder => builder.AddMarkupContent(0, markup);

        /// <summary>
        /// Code becomes the option value and Content its displayed label.
        /// </summary>
        private static RenderFragment SelectItems(List<SelectModel> items) => builder =>
        {
            foreach (var item in items)
            {
                builder.OpenComponent<MudSelectItem<string>>(0);
                builder.AddAttribute(1, "Value", item.Code);
                builder.AddAttribute(2, "ChildContent", TextContent(item.Content));
                builder.CloseComponent();
            }
        };

        /// <summary>
        /// The link opens a dialog with the message through the base class's OpenDialog; these
        /// messages contain br tags.
        /// </summary>
        private void AddInfoLink(RenderTreeBuilder builder, int sequence, string message)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MudLink>(0);
            builder.AddAttribute(1, "Class", "ml-2");
            builder.AddAttribute(2, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OpenDialog(message)));
            builder.AddAttribute(3, "Underline", Underline.Always);
            builder.AddAttribute(4, "ChildContent", (RenderFragment)(icon =>
            {
                icon.OpenComponent<MudIcon>(0);
                icon.AddAttribute(1, "Icon", Icons.Material.Outlined.Info);
                icon.AddAttribute(2, "Color", Color.Primary);
                icon.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// An info icon button with a tooltip. The style sets the tooltip box width, and the
        /// optional textStyle styles only the text.
        /// </summary>
        private static void AddInfoTooltip(RenderTreeBuilder builder, int sequence, Placement placement, string style, RenderFragment content, string? textStyle = null)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MudTooltip>(0);
            builder.AddAttribute(1, "Color", Color.Primary);
            builder.AddAttribute(2, "Placement", placement);
            builder.AddAttribute(3, "ChildContent", (RenderFragment)(button =>
            {
                button.OpenComponent<MudIconButton>(0);
                button.AddAttribute(1, "Color", Color.Primary);
                button.AddAttribute(2, "Icon", Icons.Material.Outlined.Info);
                button.CloseComponent();
            }));
            builder.AddAttribute(4, "TooltipContent", (RenderFragment)(tooltip =>
            {
                tooltip.OpenElement(0, "div");
                tooltip.AddAttribute(1, "style", style);
                tooltip.OpenComponent<MudText>(2);
                tooltip.AddAttribute(3, "Typo", Typo.subtitle2);
                if (textStyle != null)
                    tooltip.AddAttribute(4, "Style", textStyle);
                tooltip.AddAttribute(5, "ChildContent", content);
                tooltip.CloseComponent();
                tooltip.CloseElement();
            }));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// A full-width (lg 12) item holding an outlined add button. md goes to the item and
        /// cssClass to the button.
        /// </summary>
        private void AddAddButton(RenderTreeBuilder builder, int sequence, string text, Action onClick, string? cssClass = null, int? md = null)
        {
            AddItem(builder, sequence, 12, button =>
            {
                button.OpenComponent<MudButton>(0);
                button.AddAttribute(1, "StartIcon", Icons.Material.Filled.Add);
                if (cssClass != null)
                    button.AddAttribute(2, "Class", cssClass);
                button.AddAttribute(3, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
                button.AddAttribute(4, "Variant", Variant.Outlined);
                button.AddAttribute(5, "Color", Color.Primary);
                button.AddAttribute(6, "ChildContent", TextContent(text));
                button.CloseComponent();
            }, md: md);
        }

        /// <summary>
        /// Wires a raw onclick handler, which runs ShowDryMatter or ShowAverageFeed and so sets
        /// both flags, and ValueChanged, which sets only the clicked flag. ReadOnly follows
        /// IsEditable.
        /// </summary>
        private void AddCheckBox(RenderTreeBuilder builder, int sequence, string id, Action onClick, bool value, Action<bool> valueChanged, string label)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MudCheckBox<bool>>(0);
            builder.AddAttribute(1, "zaldetor-id", id);
            builder.AddAttribute(2, "Class", "zaldetor-mud-checkbox");
            builder.AddAttribute(3, "ReadOnly", !IsEditable);
            builder.AddAttribute(4, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
            builder.AddAttribute(5, "Color", Color.Primary);
            builder.AddAttribute(6, "Value", value);
            builder.AddAttribute(7, "ValueChanged", EventCallback.Factory.Create<bool>(this, valueChanged));
            builder.AddAttribute(8, "ChildContent", TextContent(label));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// With a title, the view gets a heading and a subtitle whose DMI figure is the fixed text
        /// "0.00 kg"; no value is computed here. Without a title, as in average mode, neither
        /// attribute is set.
        /// </summary>
        private void AddFeedView(RenderTreeBuilder builder, int sequence, List<FeedComponentFormModel> feedComponents, string? title = null)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<FeedView>(0);
            builder.AddAttribute(1, "IsEditable", IsEditable);
            builder.AddAttribute(2, "FeedComponents", feedComponents);
            if (title != null)
            {
                builder.AddAttribute(3, "Title", title);
                builder.AddAttribute(4, "Subtitle", $"{title} average DMI/day: 0.00 kg");
            }
            builder.CloseComponent();
            builder.CloseRegion();
        }
        #endregion
    }
}

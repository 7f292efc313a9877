/*
 * Drives the tabbed livestock assessment form: the markup binds tabIndex to the active tab and
 * renders the livestock, farm, herd, energy, waste water and transport inputs straight from
 * LivestockData. On each parameter set, the three herd phase sections are looked up and every tab
 * is validated, so each tab's error summary is filled before the user opens it. The markup then
 * shows the summary that matches tabIndex. Save validates only the current tab, converts
 * LivestockData into LivestockGhg.OtherLivestockData and raises OnChange. Delete opens a popover
 * whose confirmation raises OnDelete.
 */
using Zaldetor.Model.CFT.Misc;
using Zaldetor.Model.CFT.OtherLivestock;
using Zaldetor.Model.Projects.PDRP;
using Zaldetor.Model.Users;
using Zaldetor.Web.UI.Commons.Client.CFT.GHG.Shared;
using Zaldetor.Web.UI.Commons.Client.CFT.Livestock;
using Zaldetor.Web.UI.Commons.Client.CFT.Models.Misc;
using Zaldetor.Web.UI.Commons.Client.CFT.Models.Livestocks;
using GrazingFormModel = Zaldetor.Web.UI.Commons.Client.CFT.Models.Livestocks.GrazingFormModel;
using Zaldetor.Web.UI.Commons.Client.Helper;
using Zaldetor.Web.UI.Commons.Client.Shared.Misc;
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace Zaldetor.Web.UI.Commons.Client.CFT.GHG.Livestock
{
    public partial class LivestockView
    {
        [CascadingParameter]
        public Zaldetor.Model.Users.User UserProfile { get; set; } = new();

        [Parameter]
        public OtherLivestockGhg LivestockGhg { get; set; } = new();

        [Parameter]
        public LivestockDataFormModel LivestockData { get; set; } = new();

        [Parameter]
        public bool IsEditable { get; set; } = true;

        [Parameter]
        public bool ShowErrors { get; set; } = true;

        [Parameter]
        public ProjectDesignReviewPlan ProjectDesignReviewPlan { get; set; } = new();

        [Parameter]
        public List<GhgField> GhgSelectedField { get; set; } = new List<GhgField>();

        [Parameter]
        public EventCallback<bool> OnChange { get; set; }

        [Parameter]
        public EventCallback OnDelete { get; set; }

        [Parameter]
        public FormAction FormAction { get; set; }

        private MudBlazor.MudTabs tabs = new();

        private string baseURI = string.Empty;

        /// <summary>
        /// Two-way bound to the active panel index, with 0 for GENERAL up to 4 for TRANSPORT;
        /// GetValidationSummary uses the same numbers as its tab ids.
        /// </summary>
        private int tabIndex;

        /// <summary>
        /// Passed to GeneralView as OnFieldSelect; for example, the selections ["A", "B"] give the
        /// name "A,B".
        /// </summary>
        private void SetAssessmentName(List<string> value)
        {
            LivestockData.general.name = string.Join(",", value);
        }
        /// <summary>
        /// Serves as the livestock type select's ToStringFunc: it looks up the entry whose Code is
        /// the number as text, so 3 matches Code "3". Zero or a negative value gives an empty
        /// string, so the placeholder stays visible.
        /// </summary>
        private Func<int, string> type = p =>
        {
            if (p <= 0) { return string.Empty; }
            string result;
            result = Zaldetor.Web.UI.Commons.Client.CFT.Livestock.LivestockSelect.LivestockType.Where(c => c.Code == p.ToString()).FirstOrDefault()?.Content ?? string.Empty;
            return result;
        };

        /// <summary>
        /// Does the same as type, using the ReportingYear list for the year select.
        /// </summary>
        private Func<int, string> year = p =>
        {
            if (p <= 0) { return string.Empty; }
            string result;
            result = Zaldetor.Web.UI.Commons.Client.CFT.Livestock.LivestockSelect.ReportingYear.Where(c => c.Code == p.ToString()).FirstOrDefault()?.Content ?? string.Empty;
            return result;
        };

        private LivestockDataFormModel.LivestockDataValidator livestockDataValidator = new();
        private GeneralFormModel.GeneralValidator generalValidator = new();
        private HerdSectionsFormModel.HerdSectionLivestockListValidator herdSectionLivestockValidator = new();
        private GrazingFormModel.GrazingLivestockListValidator grazingLivestockListValidator = new();
        private WasteWaterFormModel.WasteWaterValidator wasteWaterValidator = new();
        private ManureFormModel.ManureListValidator manureListValidator = new();
        private DirectEnergyFormModel.DirectEnergyListValidator directEnergyListValidator = new();
        private TransportFormModel.TransportListValidator transportListValidator = new();

        /// <summary>
        /// Validates tabs 1 to 4 and keeps only the side effect of storing each tab's summary on
        /// LivestockData; tab 0 has no rules.
        /// </summary>
        public void ValidateTabs()
        {
            foreach (var tabId in Enumerable.Range(1, 4))
            {
                GetValidationSummary(tabId);
            }
        }

        /// <summary>
        /// Maps the failures from one tab's validators into summary items, stores them with
        /// duplicate messages removed in that tab's summary list, and returns the list before
        /// de-duplication. Any other tab id, such as 0, returns an empty list and stores nothing.
        /// </summary>
        private List<ValidationSummaryFormModel> GetValidationSummary(int tabId)
        {
            List<ValidationSummaryFormModel> validationErrors = new List<ValidationSummaryFormModel>();

            switch (tabId)
            {
                case 1:
                    validationErrors = generalValidator.Validate(LivestockData.general).Errors.Select(x => new ValidationSummaryFormModel { PropertyName = x.PropertyName, ErrorMessage = x.ErrorMessage }).ToList();
                    LivestockData.InformationValidationSummary = validationErrors.DistinctBy(c => c.ErrorMessage).ToList();
                    break;
                case 2:
                    var herdSectionLivestockErrors = herdSectionLivestockValidator.Validate(LivestockData.herd_sections).Errors
                                           .Select(x => new ValidationSummaryFormModel { PropertyName = x.PropertyName, ErrorMessage = x.ErrorMessage }).ToList();

                    // Receives the whole LivestockData, unlike the other validators, which get a
                    // single section.
                    var grazingLivestockListErrors = grazingLivestockListValidator.Validate(LivestockData).Errors
                                         .Select(x => new ValidationSummaryFormModel { PropertyName = x.PropertyName, ErrorMessage = x.ErrorMessage }).ToList();

                    var manureListErrors = manureListValidator.Validate(LivestockData.manure).Errors
                                       .Select(x => new ValidationSummaryFormModel { PropertyName = x.PropertyName, ErrorMessage = x.ErrorMessage }).ToList();
                    validationErrors.AddRange(herdSectionLivestockErrors);
                    validationErrors.AddRange(grazingLivestockListErrors);
                    validationErrors.AddRange(manureListErrors);

                    LivestockData.HerdAndFeedValidationSummary = validationErrors.DistinctBy(c => c.ErrorMessage).ToList();
                    break;
                case 3:
                    var directEnergyListErrors = directEnergyListValidator.Validate(LivestockData.direct_energy).Errors
                                      .Select(x => new ValidationSummaryFormModel { PropertyName = x.PropertyName, ErrorMessage = x.ErrorMessage }).ToList();

                    validationErrors.AddRange(directEnergyListErrors);

                    // Only adds waste water rules when the waste water checkbox is ticked.
                    if (LivestockData.waste_water.isWasteWaterEmissions)
                    {
                        var wasteWaterErrors = wasteWaterValidator.Validate(LivestockData.waste_water).Errors
.Select(x => new ValidationSummaryFormModel { PropertyName = x.PropertyName, ErrorMessage = x.ErrorMessage }).ToList();
                        validationErrors.AddRange(wasteWaterErrors);

                    }
                    // DistinctBy keeps the first item for each message, so the same message raised
                    // for two energy rows is listed once.
                    LivestockData.EnergyValidationSummary = validationErrors.DistinctBy(c => c.ErrorMessage).ToList();
                    break;
                case 4:
                    validationErrors = transportListValidator.Validate(LivestockData.transport).Errors
                                            .Select(x => new ValidationSummaryFormModel { PropertyName = x.PropertyName, ErrorMessage = x.ErrorMessage }).ToList();
                    LivestockData.TransportValidationSummary = validationErrors.DistinctBy(c => c.ErrorMessage).ToList();
                    break;
            }
            return validationErrors;
        }

        /// <summary>
        /// Bound to the Save button. If the current tab still has errors, nothing is converted or
        /// raised. Otherwise, the whole form is converted with ToDbEntity and OnChange is raised,
        /// even when other tabs still have errors. On tab 0 this always goes ahead, because that
        /// tab returns no errors.
        /// </summary>
        private async void Activate()
        {
            var totalErrors = GetValidationSummary(tabIndex);

            if (totalErrors.Count > 0)
            {
                return;
            }

            LivestockGhg.OtherLivestockData = LivestockData.ToDbEntity();

            await OnChange.InvokeAsync();
        }

        private bool isOpenPopover;
        /// <summary>
        /// Each click flips the popover's open state, and StateHasChanged re-renders it right away.
        /// </summary>
        private void OnDeleteClick()
        {
            isOpenPopover = !isOpenPopover;
            StateHasChanged();
        }
        /// <summary>
        /// The popover's OnReject calls this, and it leaves the actual deletion to the parent's
        /// OnDelete handler.
        /// </summary>
        private async void OnDeleteGHG()
        {
            await OnDelete.InvokeAsync();
        }

        /// <summary>
        /// Rendered in the INFORMATION tab only while general.has_co_products is true; each row's
        /// remove action removes that exact instance by reference.
        /// </summary>
        private List<CoProductsFormModel> co_products { get; set; } = new List<CoProductsFormModel>();
        public void OnAddCoProducts() => co_products.Add(new CoProductsFormModel());

        public void OnRemoveCoProducts(CoProductsFormModel coProduct)
        {
            co_products.Remove(coProduct);
            StateHasChanged();
        }

        /// <summary>
        /// Appending to LivestockData.transport adds one TransportView row on the next render,
        /// numbered by its position plus one.
        /// </summary>
        public void OnAddTransport() => LivestockData.transport.Add(new TransportFormModel());

        public void OnRemoveTransport(TransportFormModel transport)
        {
            LivestockData.transport.Remove(transport);
            StateHasChanged();
        }
        public void OnAddDirectEnergy() => LivestockData.direct_energy.Add(new DirectEnergyFormModel());
        public void OnRemovedDirectEnergy(DirectEnergyFormModel directEnergy)
        {
            LivestockData.direct_energy.Remove(directEnergy);
            StateHasChanged();
        }
        #region HERD AND FEED
        /// <summary>
        /// Each phase object is passed to its own HerdAndFeedMainView, and OnParametersSet
        /// reassigns all three.
        /// </summary>
        private HerdSectionsFormModel Juvenile = new HerdSectionsFormModel();
        private HerdSectionsFormModel AdultProductive = new HerdSectionsFormModel();
        private HerdSectionsFormModel AdultNonProductive = new HerdSectionsFormModel();
        private bool isJuvenile = false;
        private bool isAdultProductive = false;
        private bool isAdultNonProductive = false;

        #endregion
        /// <summary>
        /// Stores the first selected code as the type id and rebuilds the name from the type label
        /// in lower case. If a year is set, it adds an underscore and the year code: the label
        /// "Cattle" with year 5 gives "cattle_5". An unknown code leaves the name unchanged.
        /// </summary>
        void TypeValuesChanged(IEnumerable<int> value)
        {
            LivestockData.general.livestock_type_id = value.FirstOrDefault();
            var livestockType = Zaldetor.Web.UI.Commons.Client.CFT.Livestock.LivestockSelect.LivestockType.Where(c => c.Code == value.FirstOrDefault().ToString()).FirstOrDefault()?.Content;
            if (!string.IsNullOrEmpty(livestockType))
            {
                LivestockData.general.name = livestockType.ToLower() + ((LivestockData.general.reporting_year > 0) ? ("_" + LivestockData.general.reporting_year) : "");
            }
        }

        /// <summary>
        /// Rebuilds the name from the type label with the new year code only when both type and
        /// year are non-zero; for example, "cattle" or "cattle_4" with year 5 becomes "cattle_5".
        /// </summary>
        void YearValuesChanged(IEnumerable<int> value)
        {
            LivestockData.general.reporting_year = value.FirstOrDefault();
            if (LivestockData.general.reporting_year != 0 && LivestockData.general.livestock_type_id != 0)
            {
                TypeValuesChanged(new[] { LivestockData.general.livestock_type_id });
            }
        }

        protected override void OnParametersSet()
        {
            // This only ever turns the flag on; a model whose oxygen_demand_type is 0 keeps
            // whatever value the field already had.
            if (LivestockData.waste_water.oxygen_demand_type != 0)
            {
                LivestockData.waste_water.isWasteWaterEmissions = true;
            }
            // Phase names must match exactly. A match gives the same object held in herd_sections,
            // so edits in the child view change that list item; with no match, a new model carrying
            // the phase is used, which the child view adds to herd_sections when its box is ticked.
            Juvenile = LivestockData.herd_sections.Where(p => p.phase == "Juvenile").FirstOrDefault();
            if (Juvenile != null)
            {
                isJuvenile = true;
            }
            else
            {
                Juvenile = new HerdSectionsFormModel
                {
                    phase = "Juvenile",
                };
            }

            AdultProductive = LivestockData.herd_sections.Where(p => p.phase == "Adult productive").FirstOrDefault();
            if (AdultProductive != null)
            {
                isAdultProductive = true;
            }
            else
            {
                AdultProductive = new HerdSectionsFormModel
                {
                    phase = "Adult productive",
                };
            }

            AdultNonProductive = LivestockData.herd_sections.Where(p => p.phase == "Adult non-productive").FirstOrDefault();
            if (AdultNonProductive != null)
            {
                isAdultNonProductive = true;
            }
            else
            {
                AdultNonProductive = new HerdSectionsFormModel
                {
                    phase = "Adult non-productive",
                };
            }
            // Runs last, after the phase sections are assigned, so that every tab summary reflects
            // the parameters just received.
            ValidateTabs();
        }
    }
}

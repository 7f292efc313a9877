/*
 * Code-behind for a Blazor dialog that edits beef farm greenhouse-gas input held in BeefData. On
 * each parameter set, OnParametersSet builds the herd-section list in the country's option order,
 * gives every stocked herd section a grazing row and an animal-category option, takes the weight
 * unit from the first herd section, aligns the feed-approach flags with
 * BeefData.general.feed_approach, and then validates tabs 1 to 7. The add and remove handlers
 * change BeefData's lists in place, and OnRemoveHerd also removes the matching grazing row,
 * category and displayed section. ShowDryMatter and ShowAverageFeed switch the feed approach and
 * clear the feed lists.
 */
using Zaldetor.Model.CFT.Beefs;
using Zaldetor.Model.Projects.PDRP;
using Zaldetor.Model.Users;
using Zaldetor.Web.UI.Commons.Client.CFT.Misc;
using Zaldetor.Web.UI.Commons.Client.CFT.Models.Beefs;
using Zaldetor.Web.UI.Commons.Client.CFT.Models.Misc;
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Model;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.WebAssembly.Hosting;
using Microsoft.Azure.Cosmos.Linq;
using Microsoft.Extensions.Configuration;
using MudBlazor;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Json;


namespace Zaldetor.Web.UI.Commons.Client.CFT.GHG.Beef
{
    public partial class BeefView : Zaldetor.Web.UI.Commons.Client.CFT.GHG.Shared.CommonDialogComponent
    {
        [CascadingParameter]
        public User UserProfile { get; set; } = new User();

        [Parameter]
        public BeefGhg BeefGhg { get; set; } = new BeefGhg();

        [Parameter]
        public BeefDataFormModel BeefData { get; set; } = new BeefDataFormModel();

        [Parameter]
        public bool IsEditable { get; set; } = true;

        [Parameter]
        public string YearOption { get; set; } = string.Empty;

        [Parameter]
        public bool ShowErrors { get; set; } = true;

        [Parameter]
        public ProjectDesignReviewPlan ProjectDesignReviewPlan { get; set; } = new ProjectDesignReviewPlan();

        [Parameter]
        public List<Zaldetor.Model.CFT.Misc.GhgField> GhgSelectedField { get; set; } = new List<Zaldetor.Model.CFT.Misc.GhgField>();

        /// <summary>
        /// Sections shown as herd tabs; these are the same objects as in BeefData.herd_sections.
        /// The list is never reset, so it keeps its entries across parameter sets.
        /// </summary>
        private List<HerdSectionFormModel> HerdSections { get; set; } = new List<HerdSectionFormModel>();

        /// <summary>
        /// One validator instance per section of the form, created once for the component's
        /// lifetime.
        /// </summary>
        private BeefDataFormModel.BeefDataValidator beefDataValidator = new BeefDataFormModel.BeefDataValidator();
        private FarmFormModel.FarmFormValidator farmFormValidator = new FarmFormModel.FarmFormValidator();
        private BeefProductionFormModel.BeefProductionValidator beefProductionValidator = new BeefProductionFormModel.BeefProductionValidator();
        private HerdSectionFormModel.HerdSectionListValidator herdSectionListValidator = new HerdSectionFormModel.HerdSectionListValidator();
        private GrazingFormModel.GrazingListValidator grazingListValidator = new GrazingFormModel.GrazingListValidator();
        private FertiliserFormModel.FertiliserListValidator fertiliserListValidator = new FertiliserFormModel.FertiliserListValidator();
        private FeedComponentFormModel.FeedComponentListValidator feedComponentListValidator = new FeedComponentFormModel.FeedComponentListValidator();
        private ManureFormModel.ManureListValidator manureListValidator = new ManureFormModel.ManureListValidator();
        private BeddingFormModel.BeddingListValidator beddingListValidator = new BeddingFormModel.BeddingListValidator();
        private DirectEnergyFormModel.DirectEnergyListValidator directEnergyListValidator = new DirectEnergyFormModel.DirectEnergyListValidator();
        private TransportFormModel.TransportListValidator transportListValidator = new TransportFormModel.TransportListValidator();

        private MudTabs tabs = new MudTabs();
        private string NPKError = string.Empty;
        private string baseURI = string.Empty;
        private string AssessmentName = string.Empty;
        /// <summary>
        /// Stays "kg" unless the first herd section has a phase and a non-empty live-weight unit.
        /// </summary>
        private string WeightUnit = "kg";
        /// <summary>
        /// Rebuilt on every parameter set, with one option per distinct non-empty phase that has
        /// animals greater than zero.
        /// </summary>
        private List<SelectModel> animalCategory = new List<SelectModel>();

        protected override void OnParametersSet()
        {
            animalCategory = new List<SelectModel>();
            // Canada uses ManureSelect.HerdSection and all other countries use HerdSectionGL.
            // Walking the options rather than herd_sections puts HerdSections in option order, and
            // a section whose phase is not among the options is never shown.
            foreach (SelectModel title in (BeefData.farm.country == "Canada" ? ManureSelect.HerdSection : ManureSelect.HerdSectionGL))
            {
                List<string> selectedPhases = BeefData.herd_sections.Select(c => c.phase).ToList();
                HerdSectionFormModel herd = BeefData.herd_sections.FirstOrDefault(c => c.phase == title.Code);
                // Only the first section per phase is taken. The phase check stops repeated
                // parameter sets from adding the same section again to the list that persists.
                if (herd != null && !HerdSections.Any(x => x.phase == herd.phase))
                {
                    HerdSections.Add(herd);
                }
            }
            foreach (HerdSectionFormModel herd in BeefData.herd_sections)
            {
                // Sections with zero or negative animals get no grazing row and no category.
                if (herd.animals > 0)
                {
                    // This adds an empty grazing row keyed by phase when none exists. A section
                    // with an empty phase still gets a row, but the check below keeps it out of
                    // the categories.
                    if (!BeefData.grazing.Select(c => c.herd_section).ToList().Contains(herd.phase))
                    {
                        BeefData.grazing.Add(new GrazingFormModel()
                        {
                            herd_section = herd.phase
                        });
                    }
                    if (animalCategory.Where(c => c.Code == herd.phase).FirstOrDefault() == null && !string.IsNullOrEmpty(herd.phase))
                    {
                        animalCategory.Add(new SelectModel()
                        {
                            Code = herd.phase,
                            Content = herd.phase
                        });
                    }
                }
            }
            // Only the first section decides the unit. If it has no phase or unit, the previous
            // WeightUnit is kept.
            if (BeefData.herd_sections.Count() > 0)
            {
                HerdSectionFormModel herd = BeefData.herd_sections.FirstOrDefault();
                if (herd != null && !string.IsNullOrEmpty(herd.phase) && !string.IsNullOrEmpty(herd.live_weight.Unit))
                {
                    WeightUnit = herd.live_weight.Unit;
                }
            }
            // This is called on every parameter set, even when the unit did not change.
            OnWeightUnitValueChanged(WeightUnit);
            // Any value other than "dmi", including null or empty, is normalised to "average" and
            // written back into BeefData.
            if (!string.IsNullOrEmpty(BeefData.general.feed_approach) && BeefData.general.feed_approach == "dmi")
            {
                IsDryMatter = true;
                IsAverageFeed = false;
            }
            else
            {
                IsDryMatter = false;
                IsAverageFeed = true;
                BeefData.general.feed_approach = "average";
            }
            ValidateTabs();
        }

        public void ValidateTabs()
        {
            // Enumerable.Range(1, 7) yields 1 through 7, so seven tabs are checked.
            foreach (int number in Enumerable.Range(1, 7))
            {
                GetValidationSummary(number);
            }
        }

        /// <summary>
        /// A new fertiliser row starts with RequiresMethodValidation false.
        /// </summary>
        public void OnAddFertiliser()
        {
            BeefData.fertilisers.Add(new FertiliserFormModel()
            {
                RequiresMethodValidation = false
            });
        }


        /// <summary>
        /// This removes the section from the data and from the view. Only the first grazing row and
        /// the first category with the same phase are removed, so a second section sharing that
        /// phase leaves the other rows without a matching entry.
        /// </summary>
        private async void OnRemoveHerd(HerdSectionFormModel e)
        {
            BeefData.herd_sections.Remove(e);
            GrazingFormModel? grazing = BeefData.grazing.Where(c => c.herd_section == e.phase).FirstOrDefault();
            if (grazing != null)
            {
                BeefData.grazing.Remove(grazing);
            }

            SelectModel? selectModel = animalCategory.Where(p => p.Code == e.phase).FirstOrDefault();
            if (selectModel != null)
            {
                animalCategory.Remove(selectModel);
            }
            HerdSections.Remove(e);
            StateHasChanged();

        }

        /// <summary>
        /// The blank section is added to the displayed list only; BeefData.herd_sections is not
        /// changed here.
        /// </summary>
        public void OnAddHerd()
        {
            HerdSections.Add(new HerdSectionFormModel());
            StateHasChanged();
        }


        public void OnRemovedFertiliser(FertiliserFormModel fertiliser)
        {
            BeefData.fertilisers.Remove(fertiliser);
            StateHasChanged();
        }

        /// <summary>
        /// A new direct-energy row starts with RequiresCategoryValidation false.
        /// </summary>
        public void OnAddDirectEnergy()
        {
            BeefData.direct_energy.Add(new DirectEnergyFormModel()
            {
                RequiresCategoryValidation = false
            });
        }

        public void OnRemovedDirectEnergy(DirectEnergyFormModel directEnergy)
        {
            BeefData.direct_energy.Remove(directEnergy);
            StateHasChanged();
        }

        /// <summary>
        /// Unlike the remove handlers, this handler does not call StateHasChanged.
        /// </summary>
        public void OnAddTransport()
        {
            BeefData.transport.Add(new TransportFormModel());
        }

        public void OnRemoveTransport(TransportFormModel transport)
        {
            BeefData.transport.Remove(transport);
            StateHasChanged();
        }


        private void OnAddFeedComponents()
        {
            BeefData.feed_components.Add(new FeedComponentFormModel());
        }

        public void OnRemoveFeedComponents(FeedComponentFormModel FeedComponent)
        {
            BeefData.feed_components.Remove(FeedComponent);
            StateHasChanged();
        }

        private void OnAddFeedAdditives()
        {
            BeefData.feed_additives.Add(new FeedAdditiveFormModel());
        }

        public void OnRemoveFeedAdditives(FeedAdditiveFormModel FeedAdditive)
        {
            BeefData.feed_additives.Remove(FeedAdditive);
            StateHasChanged();
        }

        /// <summary>
        /// The approach becomes "dmi" even when value is false. Feed components are cleared only
        /// when value is true, and feed additives are kept.
        /// </summary>
        public void ShowDryMatter(bool value)
        {
            IsDryMatter = value;

            if (value)
            {
                BeefData.feed_components = new List<FeedComponentFormModel>();
                IsAverageFeed = false;
            }
            BeefData.general.feed_approach = "dmi";
        }

        /// <summary>
        /// This clears both feed components and feed additives when value is true. The approach is
        /// set to "average" whatever the value.
        /// </summary>
        public void ShowAverageFeed(bool value)
        {
            IsAverageFeed = value;
            if (value)
            {
                BeefData.feed_components = new List<FeedComponentFormModel>();
                BeefData.feed_additives = new List<FeedAdditiveFormModel>();
                IsDryMatter = false;
            }
            BeefData.general.feed_approach = "average";
        }

        private void OnAddManures()
        {
            BeefData.manure.Add(new ManureFormModel());
        }

        /// <summary>
        /// List.Remove drops only the first element equal to the given row.
        /// </summary>
        public void OnRemoveManures(ManureFormModel Manure)
        {
            BeefData.manure.Remove(Manure);
            StateHasChanged();
        }
        private void OnAddBedding()
        {
            BeefData.bedding.Add(new BeddingFormModel());
        }

        public void OnRemoveBedding(BeddingFormModel Bedding)
        {
            BeefData.bedding.Remove(Bedding);
            StateHasChanged();
        }
    }
}

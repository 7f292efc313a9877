/*
 * Holds the editable form state for one livestock data entry and converts it to and from the
 * OtherLivestockData entity. The entity constructor wraps each section in its form model, and
 * ToDbEntity maps every section back through that model's own ToDbEntity. The nested validator
 * combines the per-section validators into one FluentValidation rule set, and its ValidateValue
 * delegate lets a form check a single property by name. The validation summary lists are plain
 * fields that neither conversion reads or writes.
 */
using Zaldetor.Model.CFT.Misc;
using Zaldetor.Model.CFT.OtherLivestock;
using Zaldetor.Web.UI.Commons.Client.CFT.Models.Misc;
using FluentValidation;
using FluentValidation.Results;
using FluentValidation.Validators;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Zaldetor.Web.UI.Commons.Client.CFT.Models.Livestocks
{
    public class LivestockDataFormModel
    {
        public FarmFormModel farm { get; set; } = new FarmFormModel();
        public GeneralFormModel general { get; set; } = new GeneralFormModel();

        public List<HerdSectionsFormModel> herd_sections { get; set; } = new List<HerdSectionsFormModel>();

        public List<GrazingFormModel> grazing { get; set; } = new List<GrazingFormModel>();
        public List<FeedComponentsFormModel> feed_components { get; set; } = new List<FeedComponentsFormModel>();

        public List<ManureFormModel> manure { get; set; } = new List<ManureFormModel>();
        public List<DirectEnergyFormModel> direct_energy { get; set; } = new List<DirectEnergyFormModel>();
        public List<TransportFormModel> transport { get; set; } = new List<TransportFormModel>();
        public WasteWaterFormModel waste_water { get; set; } = new WasteWaterFormModel();
        /// <summary>
        /// These five summary lists are public fields rather than properties, and neither
        /// constructor nor ToDbEntity touches them, so their contents are lost on a round trip
        /// through the entity.
        /// </summary>
        public List<ValidationSummaryFormModel> ValidationSummary = new List<ValidationSummaryFormModel>();
        public List<ValidationSummaryFormModel> InformationValidationSummary = new List<ValidationSummaryFormModel>();
        public List<ValidationSummaryFormModel> HerdAndFeedValidationSummary = new List<ValidationSummaryFormModel>();
        public List<ValidationSummaryFormModel> EnergyValidationSummary = new List<ValidationSummaryFormModel>();
        public List<ValidationSummaryFormModel> TransportValidationSummary = new List<ValidationSummaryFormModel>();
        public LivestockDataFormModel()
        {
        }
        /// <summary>
        /// Expects cropData, its section objects and its lists to be non-null, since ConvertAll and
        /// the form model constructors are called on them directly.
        /// </summary>
        public LivestockDataFormModel(OtherLivestockData cropData)
        {
            farm = new FarmFormModel(cropData.farm);
            general = new GeneralFormModel(cropData.general);
            herd_sections = cropData.herd_sections.ConvertAll(p => new HerdSectionsFormModel(p));

            grazing = cropData.grazing.ConvertAll(p => new GrazingFormModel(p));
            feed_components = cropData.feed_components.ConvertAll(p => new FeedComponentsFormModel(p));

            manure = cropData.manure.ConvertAll(p => new ManureFormModel(p));
            // Direct energy is the only section whose form model receives an extra argument, true,
            // when built from the entity.
            direct_energy = cropData.direct_energy.ConvertAll(p => new DirectEnergyFormModel(p, true));
            transport = cropData.transport.ConvertAll(p => new TransportFormModel(p));
            waste_water = new WasteWaterFormModel(cropData.waste_water);
        }
        /// <summary>
        /// Builds a new entity on each call, with new lists from ConvertAll, so adding or removing
        /// rows in this form afterwards does not change the returned lists.
        /// </summary>
        public OtherLivestockData ToDbEntity()
        {
            return new OtherLivestockData()
            {
                farm = farm.ToDbEntity(),
                general = general.ToDbEntity(),
                herd_sections = herd_sections.ConvertAll(p => p.ToDbEntity()),

                grazing = grazing.ConvertAll(p => p.ToDbEntity()),
                feed_components = feed_components.ConvertAll(p => p.ToDbEntity()),

                manure = manure.ConvertAll(p => p.ToDbEntity()),
                direct_energy = direct_energy.ConvertAll(p => p.ToDbEntity()),
                transport = transport.ConvertAll(p => p.ToDbEntity()),
                waste_water = waste_water.ToDbEntity()
            };
        }
        public class LivestockDataValidator : AbstractValidator<LivestockDataFormModel>
        {
            public LivestockDataValidator()
            {
                RuleForEach(x => x.herd_sections).SetValidator(new HerdSectionsFormModel.HerdSectionLivestockValidator());
                RuleForEach(x => x.grazing).SetValidator(new GrazingFormModel.GrazingLivestockValidator());
                RuleForEach(x => x.feed_components).SetValidator(new FeedComponentsFormModel.FeedComponentsValidator());

                RuleForEach(x => x.manure).SetValidator(new ManureFormModel.ManureValidator());
                RuleForEach(x => x.direct_energy).SetValidator(new DirectEnergyFormModel.DirectEnergyValidator());
                // The waste water validator runs only when isWasteWaterEmissions is true, so an
                // unticked section with incomplete values still passes; general has no validator
                // at all.
                When(x => x.waste_water.isWasteWaterEmissions, () => RuleFor(x => x.waste_water).SetValidator(new WasteWaterFormModel.WasteWaterValidator()));
                RuleFor(x => x.farm).SetValidator(new FarmFormModel.FarmFormValidator());
                RuleForEach(x => x.transport).SetValidator(new TransportFormModel.TransportValidator());
            }
            /// <summary>
            /// Returns true as soon as any grazing row names a herd section phase whose animals
            /// count is above zero; with no grazing rows it returns false. Only the first herd
            /// section with a matching phase is checked, so a later row with the same phase is
            /// ignored.
            /// </summary>
            public bool HaveHerdSection(List<HerdSectionFormModel> herd_sections, List<GrazingFormModel> grazing)
            {
                foreach (var g in grazing)
                {
                    var hs = herd_sections.Where(c => c.phase == g.herd_section).FirstOrDefault();
                    if (hs != null && hs.animals > 0)
                        return true;
                }
                return false;
            }

            public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
            {
                // IncludeProperties limits the run to rules for propertyName, and the cast throws
                // if model is not a LivestockDataFormModel.
                var result = await ValidateAsync(ValidationContext<LivestockDataFormModel>.CreateWithOptions((LivestockDataFormModel)model, x => x.IncludeProperties(propertyName)));
                // A valid result yields an empty sequence, so the caller shows no messages.
                if (result.IsValid)
                    return Array.Empty<string>();
                return result.Errors.Select(e => e.ErrorMessage);
            };
        }
    }
}

/*
 * Wraps a dairy farm's data in an editable form and maps it back. The entity constructor wraps
 * each section of a DairyData entity in its own form model. ToDbEntity builds a new entity from
 * those form models. The nested DairyDataValidator runs each section's own validator. The usual
 * round trip is to load through the constructor, edit and validate, then call ToDbEntity.
 */
using Zaldetor.Web.UI.Commons.Client.CFT.Models.Misc;
using Zaldetor.Model.CFT.Dairys;
using FluentValidation;
using FluentValidation.Validators;

namespace Zaldetor.Web.UI.Commons.Client.CFT.Models.Dairys
{
    public class DairyDataFormModel
    {
        /// <summary>
        /// These defaults mean a form built with the parameterless constructor has no null
        /// sections, so ToDbEntity can run on it without a NullReferenceException.
        /// </summary>
        public FarmFormModel farm { get; set; } = new FarmFormModel();
        public GeneralFormModel general { get; set; } = new GeneralFormModel();
        public MilkProductionFormModel milk_production { get; set; } = new MilkProductionFormModel();
        public List<HerdSectionFormModel> herd_sections { get; set; } = new List<HerdSectionFormModel>();
        public List<GrazingFormModel> grazing { get; set; } = new List<GrazingFormModel>();
        public List<FertiliserFormModel> fertilisers { get; set; } = new List<FertiliserFormModel>();
        public List<FeedComponentFormModel> feed_components { get; set; } = new List<FeedComponentFormModel>();
        public List<FeedAdditiveFormModel> feed_additives { get; set; } = new List<FeedAdditiveFormModel>();
        public List<ManureFormModel> manure { get; set; } = new List<ManureFormModel>();
        public List<BeddingFormModel> bedding { get; set; } = new List<BeddingFormModel>();
        public List<DirectEnergyFormModel> direct_energy { get; set; } = new List<DirectEnergyFormModel>();
        public List<TransportFormModel> transport { get; set; } = new List<TransportFormModel>();
        public InformationFormModel information { get; set; } = new InformationFormModel();
        /// <summary>
        /// The summary lists are fields rather than properties. Neither the entity constructor nor
        /// ToDbEntity copies them, so anything stored in them is lost when converting to or from
        /// the entity.
        /// </summary>
        public List<ValidationSummaryFormModel> ValidationSummary = new List<ValidationSummaryFormModel> { };
        public List<ValidationSummaryFormModel> GeneralValidationSummary = new List<ValidationSummaryFormModel> { };
        public List<ValidationSummaryFormModel> MilkValidationSummary = new List<ValidationSummaryFormModel> { };
        public List<ValidationSummaryFormModel> HerdValidationSummary = new List<ValidationSummaryFormModel> { };
        public List<ValidationSummaryFormModel> GrazingValidationSummary = new List<ValidationSummaryFormModel> { };
        public List<ValidationSummaryFormModel> FeedValidationSummary = new List<ValidationSummaryFormModel> { };
        public List<ValidationSummaryFormModel> ManureValidationSummary = new List<ValidationSummaryFormModel> { };
        public List<ValidationSummaryFormModel> EnergyValidationSummary = new List<ValidationSummaryFormModel> { };
        public List<ValidationSummaryFormModel> TransportValidationSummary = new List<ValidationSummaryFormModel> { };

        public DairyDataFormModel() { }

        /// <summary>
        /// Every list on the entity must be non-null, because ConvertAll is called on each one
        /// directly. Fertilisers loaded this way start with RequiresMethodValidation set to false,
        /// and direct energy rows are built with false as the second argument.
        /// </summary>
        public DairyDataFormModel(Model.CFT.Dairys.DairyData cropData)
        {
            farm = new FarmFormModel(cropData.farm);
            general = new GeneralFormModel(cropData.general);
            milk_production = new MilkProductionFormModel(cropData.milk_production);
            herd_sections = cropData.herd_sections.ConvertAll(p => new HerdSectionFormModel(p));
            grazing = cropData.grazing.ConvertAll(p => new GrazingFormModel(p));
            fertilisers = cropData.fertilisers.ConvertAll(p => new FertiliserFormModel(p) { RequiresMethodValidation = false });
            feed_components = cropData.feed_components.ConvertAll(p => new FeedComponentFormModel(p));
            feed_additives = cropData.feed_additives.ConvertAll(p => new FeedAdditiveFormModel(p));
            manure = cropData.manure.ConvertAll(p => new ManureFormModel(p));
            bedding = cropData.bedding.ConvertAll(p => new BeddingFormModel(p));
            direct_energy = cropData.direct_energy.ConvertAll(p => new DirectEnergyFormModel(p, false));
            transport = cropData.transport.ConvertAll(p => new TransportFormModel(p));
            information = new InformationFormModel(cropData.information);
        }

        /// <summary>
        /// ConvertAll creates new lists, so the returned entity does not share list instances with
        /// this form. Each element is converted by its own ToDbEntity.
        /// </summary>
        public Model.CFT.Dairys.DairyData ToDbEntity()
        {

            return new Model.CFT.Dairys.DairyData
            {
                farm = farm.ToDbEntity(),
                general = general.ToDbEntity(),
                milk_production = milk_production.ToDbEntity(),
                herd_sections = herd_sections.ConvertAll(p => p.ToDbEntity()),
                grazing = grazing.ConvertAll(p => p.ToDbEntity()),
                fertilisers = fertilisers.ConvertAll(p => p.ToDbEntity()),
                feed_components = feed_components.ConvertAll(p => p.ToDbEntity()),
                feed_additives = feed_additives.ConvertAll(p => p.ToDbEntity()),
                manure = manure.ConvertAll(p => p.ToDbEntity()),
                bedding = bedding.ConvertAll(p => p.ToDbEntity()),
                direct_energy = direct_energy.ConvertAll(p => p.ToDbEntity()),
                transport = transport.ConvertAll(p => p.ToDbEntity()),
                information = information.ToDbEntity()
            };
        }

        /// <summary>
        /// There are rules for milk_production, farm and eight of the lists. The general,
        /// feed_additives and information sections have none here, so faults in them never appear
        /// in this validator's result. An empty list passes its RuleForEach with no errors.
        /// </summary>
        public class DairyDataValidator : AbstractValidator<DairyDataFormModel>
        {
            public DairyDataValidator()
            {
                RuleFor(x => x.milk_production).SetValidator(new MilkProductionFormModel.MilkProductionValidator());
                RuleFor(x => x.farm).SetValidator(new FarmFormModel.FarmFormValidator());
                RuleForEach(x => x.herd_sections).SetValidator(new HerdSectionFormModel.HerdSectionValidator());
                RuleForEach(x => x.grazing).SetValidator(new GrazingFormModel.GrazingValidator());
                RuleForEach(x => x.fertilisers).SetValidator(new FertiliserFormModel.FertiliserValidator());
                RuleForEach(x => x.feed_components).SetValidator(new FeedComponentFormModel.FeedComponentValidator());
                RuleForEach(x => x.manure).SetValidator(new ManureFormModel.ManureValidator());
                RuleForEach(x => x.bedding).SetValidator(new BeddingFormModel.BeddingValidator());
                RuleForEach(x => x.direct_energy).SetValidator(new DirectEnergyFormModel.DirectEnergyValidator());
                RuleForEach(x => x.transport).SetValidator(new TransportFormModel.TransportValidator());
            }

            /// <summary>
            /// Returns true as soon as any grazing entry names a herd section that has animals. For
            /// example, if grazing names phase "A" and the first herd section with phase "A" has 0
            /// animals, that entry does not count. An empty grazing list returns false.
            /// </summary>
            public bool HaveHerdSection(List<HerdSectionFormModel> herd_sections, List<GrazingFormModel> grazing)
            {
                foreach(var g in grazing)
                {
                    // Only the first herd section with a matching phase is checked, so a later
                    // section with the same phase and more animals is ignored.
                    var h = herd_sections.Where(c => c.phase == g.herd_section).FirstOrDefault();
                    if ( h != null && h.animals > 0 )
                    {
                        return true;
                    }
                }
                return false;
            }

            /// <summary>
            /// Matches a per-field validation callback: the object is cast to DairyDataFormModel,
            /// so any other type throws InvalidCastException. IncludeProperties limits the run to
            /// the named property's rules, and the error messages come back as strings, or an empty
            /// array when there are no errors.
            /// </summary>
            public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
            {
                var result = await ValidateAsync(ValidationContext<DairyDataFormModel>.CreateWithOptions((DairyDataFormModel)model, x => x.IncludeProperties(propertyName)));
                if (result.IsValid)
                    return Array.Empty<string>();

                return result.Errors.Select(e => e.ErrorMessage);
            };

        }

    }

}

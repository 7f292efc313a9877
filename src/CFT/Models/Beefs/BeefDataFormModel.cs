/*
 * Converts a stored BeefData record into an editable form model and back, and validates that form.
 * The constructor wraps each section and each list entry in its form-model counterpart, and
 * ToDbEntity reverses the mapping. The nested validator hands most sections to their own
 * validators and requires at least one herd section with animals. It checks grazing only when some
 * grazing row points at a stocked herd section. ValidateValue lets the validator be called one
 * property at a time, returning error messages.
 */
using Zaldetor.Model.CFT.Beefs;
using Zaldetor.Web.UI.Commons.Client.CFT.Models.Misc;
using FluentValidation;

namespace Zaldetor.Web.UI.Commons.Client.CFT.Models.Beefs
{
    public class BeefDataFormModel
    {
        public BeefDataFormModel() { }
        /// <summary>
        /// Each list is rebuilt with ConvertAll, so the form gets new list instances. If beefData
        /// or any of its lists is null, the call on it throws NullReferenceException.
        /// </summary>
        public BeefDataFormModel(BeefData beefData)
        {
            farm = new FarmFormModel(beefData.farm);
            general = new GeneralFormModel(beefData.general);
            beef_production = new BeefProductionFormModel(beefData.beef_production);
            herd_characteristics = new HerdCharacteristicsFormModel(beefData.herd_characteristics);
            herd_sections = beefData.herd_sections.ConvertAll(p => new HerdSectionFormModel(p));
            grazing = beefData.grazing.ConvertAll(p => new GrazingFormModel(p));
            fertilisers = beefData.fertilisers.ConvertAll(p => new FertiliserFormModel(p));
            feed_components = beefData.feed_components.ConvertAll(p => new FeedComponentFormModel(p));
            feed_additives = beefData.feed_additives.ConvertAll(p => new FeedAdditiveFormModel(p));
            manure = beefData.manure.ConvertAll(p => new ManureFormModel(p));
            bedding = beefData.bedding.ConvertAll(p => new BeddingFormModel(p));
            // Every direct energy entry loaded here gets the same fixed false second argument.
            direct_energy = beefData.direct_energy.ConvertAll(p => new DirectEnergyFormModel(p, false));
            transport = beefData.transport.ConvertAll(p => new TransportFormModel(p));
            information = new InformationFormModel(beefData.information);
        }

        /// <summary>
        /// The initialisers give a form built with the parameterless constructor empty sections and
        /// lists rather than nulls. This lets ToDbEntity's ConvertAll calls and the validator's
        /// RuleForEach run on a blank form.
        /// </summary>
        public FarmFormModel farm { get; set; } = new FarmFormModel();
        public GeneralFormModel general { get; set; } = new GeneralFormModel();
        public BeefProductionFormModel beef_production { get; set; } = new BeefProductionFormModel();
        public HerdCharacteristicsFormModel herd_characteristics { get; set; } = new HerdCharacteristicsFormModel();
        public List<HerdSectionFormModel> herd_sections { get; set; } = new List<HerdSectionFormModel>();
        public List<GrazingFormModel> grazing { get; set; } = new List<GrazingFormModel>();
        public List<FertiliserFormModel> fertilisers { get; set; } = new List<FertiliserFormModel>();
        public List<FeedComponentFormModel> feed_components { get; set; } = new List<FeedComponentFormModel>();
        public List<FeedAdditiveFormModel> feed_additives = new List<FeedAdditiveFormModel>();
        public List<ManureFormModel> manure { get; set; } = new List<ManureFormModel>();
        public List<BeddingFormModel> bedding { get; set; } = new List<BeddingFormModel>();
        public List<DirectEnergyFormModel> direct_energy { get; set; } = new List<DirectEnergyFormModel>();
        public List<TransportFormModel> transport { get; set; } = new List<TransportFormModel>();
        public InformationFormModel information { get; set; } = new InformationFormModel();
        /// <summary>
        /// Nothing in this class writes these summary lists or IsLiveWeightError. They start empty
        /// and false.
        /// </summary>
        public List<ValidationSummaryFormModel> ValidationSummary = new List<ValidationSummaryFormModel>();
        public List<ValidationSummaryFormModel> GeneralValidationSummary = new List<ValidationSummaryFormModel>();
        public List<ValidationSummaryFormModel> BeefProductionValidationSummary = new List<ValidationSummaryFormModel>();
        public List<ValidationSummaryFormModel> HerdValidationSummary = new List<ValidationSummaryFormModel>();
        public List<ValidationSummaryFormModel> GrazingValidationSummary = new List<ValidationSummaryFormModel>();
        public List<ValidationSummaryFormModel> FeedValidationSummary = new List<ValidationSummaryFormModel>();
        public List<ValidationSummaryFormModel> ManureValidationSummary = new List<ValidationSummaryFormModel>();
        public List<ValidationSummaryFormModel> EnergyValidationSummary = new List<ValidationSummaryFormModel>();
        public List<ValidationSummaryFormModel> TransportValidationSummary = new List<ValidationSummaryFormModel>();
        public bool IsLiveWeightError = false;
        /// <summary>
        /// Mirrors the constructor section by section, building new lists for the returned
        /// BeefData. general, information and feed_additives are converted here but have no rules
        /// in BeefDataValidator.
        /// </summary>
        public BeefData ToDbEntity()
        {
            return new BeefData()
            {
                farm = this.farm.ToDbEntity(),
                general = this.general.ToDbEntity(),
                beef_production = this.beef_production.ToDbEntity(),
                herd_characteristics = this.herd_characteristics.ToDbEntity(),
                herd_sections = this.herd_sections.ConvertAll(p => p.ToDbEntity()),
                grazing = this.grazing.ConvertAll(p => p.ToDbEntity()),
                fertilisers = this.fertilisers.ConvertAll(p => p.ToDbEntity()),
                feed_components = this.feed_components.ConvertAll(p => p.ToDbEntity()),
                feed_additives = this.feed_additives.ConvertAll(p => p.ToDbEntity()),
                manure = this.manure.ConvertAll(p => p.ToDbEntity()),
                bedding = this.bedding.ConvertAll(p => p.ToDbEntity()),
                direct_energy = this.direct_energy.ConvertAll(p => p.ToDbEntity()),
                transport = this.transport.ConvertAll(p => p.ToDbEntity()),
                information = this.information.ToDbEntity()
            };
        }

        public class BeefDataValidator : AbstractValidator<BeefDataFormModel>
        {
            /// <summary>
            /// The herd rule below is spelled as static extension calls, equivalent to
            /// RuleFor(...).Must(...).WithMessage(...). Because Any is false on an empty list, no
            /// herd sections fails. Two sections with 0 animals each also fail, while one section
            /// with 5 animals passes.
            /// </summary>
            public BeefDataValidator() {

                //Farm
                RuleFor(x => x.farm)
                    .SetValidator(new FarmFormModel.FarmFormValidator());

                //Beef production
                RuleFor(x => x.beef_production)
                    .SetValidator(new BeefProductionFormModel.BeefProductionValidator());

                //Herd characteristics
                DefaultValidatorOptions.WithMessage(
                    DefaultValidatorExtensions.Must(
                        RuleFor(task => task.herd_sections),
                        (List<HerdSectionFormModel> coll) => coll.Any(item => item.animals> 0)), "At least one on-farm animal should be present.");
                // Each herd section is also checked by its own validator, whether or not the
                // at-least-one-animal rule passed.
                RuleForEach(x => x.herd_sections)
                    .SetValidator(new HerdSectionFormModel.HerdSectionValidator());

                // Once HaveHerdSection is true, every grazing row is validated. That includes rows
                // whose herd section has no animals or matches no section. When it is false, no
                // grazing rule runs.
                When(x => HaveHerdSection(x.herd_sections, x.grazing), () => {
                    RuleForEach(x => x.grazing)
                    .SetValidator(new GrazingFormModel.GrazingValidator());
                });
                //Fertiliser
                RuleForEach(x => x.fertilisers)
                    .SetValidator(new FertiliserFormModel.FertiliserValidator());

                //Feed Data
                RuleForEach(x => x.feed_components)
                    .SetValidator(new FeedComponentFormModel.FeedComponentValidator());

                //Manure
                RuleForEach(x => x.manure)
                    .SetValidator(new ManureFormModel.ManureValidator());

                //Bedding
                RuleForEach(x => x.bedding)
                    .SetValidator(new BeddingFormModel.BeddingValidator());

                //Direct Energy
                RuleForEach(x => x.direct_energy)
                    .SetValidator(new DirectEnergyFormModel.DirectEnergyValidator());

                //Transport
                RuleForEach(x => x.transport)
                    .SetValidator(new TransportFormModel.TransportValidator());
            }

            /// <summary>
            /// Returns true at the first grazing row whose herd_section equals the phase of a herd
            /// section with animals above 0. For example, with grazing rows for A and B, A holding
            /// 0 animals and B holding 12, it returns true at B. An empty grazing list gives false.
            /// Only the first herd section with a matching phase is looked at, so a duplicate phase
            /// counts only through its first entry.
            /// </summary>
            public bool HaveHerdSection(List<HerdSectionFormModel> herd_sections, List<GrazingFormModel> grazing)
            {
                foreach(var g in grazing)
                {
                    var inSeason = herd_sections.Where(c => c.phase == g.herd_section).FirstOrDefault();
                    if(inSeason != null && inSeason.animals > 0)
                    {
                        return true;
                    }
                }
                return false;
            }

            /// <summary>
            /// Being expression-bodied, the property returns a new delegate on each read. The model
            /// argument is cast to BeefDataFormModel, so any other type throws
            /// InvalidCastException.
            /// </summary>
            public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
            {
                // IncludeProperties limits the run to rules matching propertyName, so one field
                // can be checked without reporting errors from the rest of the form.
                var result = await ValidateAsync(ValidationContext<BeefDataFormModel>.CreateWithOptions((BeefDataFormModel)model, x => x.IncludeProperties(propertyName)));
                // A valid result maps to an empty sequence rather than null, so callers can
                // enumerate the return value directly.
                if (result.IsValid)
                    return Array.Empty<string>();
                return result.Errors.Select(e => e.ErrorMessage);
            };
        }
    }
}

/*
 * Holds the editable form state for a rice crop record, with one form model per section, and
 * converts it both ways with the stored RiceData entity. The constructor wraps each entity section
 * in its form model, and ToDbEntity rebuilds a fresh RiceData from those form models. The nested
 * FluentValidation validator attaches each section's own validator and applies the list validators
 * to every element. It also exposes ValidateValue so that a single property can be checked on its
 * own.
 */
using Zaldetor.Model.CFT.Crops;
using Zaldetor.Model.CFT.Misc;
using Zaldetor.Model.CFT.Rices;
using Zaldetor.Web.UI.Commons.Client.CFT.Models.Misc;
using FluentValidation;

namespace Zaldetor.Web.UI.Commons.Client.CFT.Models.Rices
{
    public class RiceDataFormModel
    {
        /// <summary>
        /// Every section starts as a new empty instance or empty list, so a form created with the
        /// parameterless constructor can be bound without null checks.
        /// </summary>
        public FarmFormModel farm { get; set; } = new();
        public Zaldetor.Web.UI.Commons.Client.CFT.Models.Crops.CropFormModel crop { get; set; } = new();
        public List<PesticideFormModel> pesticides { get; set; } = new();
        public List<FertiliserFormModel> fertilisers { get; set; } = new();
        public List<MachineryFormModel> machinery { get; set; } = new();
        public List<IrrigationFormModel> irrigation { get; set; } = new();
        public List<DirectEnergyFormModel> direct_energy { get; set; } = new();
        public LandManagementFormModel land_management { get; set; } = new();
        public List<TransportFormModel> transport { get; set; } = new();
        public List<TreeBiomassFormModel> tree_biomass { get; set; } = new();
        public List<CoProductsFormModel> co_products { get; set; } = new();
        public List<ProcessingFormModel> processing { get; set; } = new();
        public List<StorageFormModel> storage { get; set; } = new();
        public WasteWaterFormModel waste_water { get; set; } = new();
        public FloodingFormModel flooding { get; set; } = new();
        public GreenManureFormModel green_manure { get; set; } = new();
        public InformationFormModel information { get; set; } = new();

        /// <summary>
        /// These summary lists are public fields that start empty; neither constructor sets them
        /// and ToDbEntity does not copy them.
        /// </summary>
        public List<ValidationSummaryFormModel> ValidationSummary = new();
        public List<ValidationSummaryFormModel> GeneralValidationSummary = new();
        public List<ValidationSummaryFormModel> CropValidationSummary = new();
        public List<ValidationSummaryFormModel> InputValidationSummary = new();
        public List<ValidationSummaryFormModel> EnergyValidationSummary = new();
        public List<ValidationSummaryFormModel> WaterUseValidationSummary = new();
        public List<ValidationSummaryFormModel> TransportValidationSummary = new();
        public RiceDataFormModel() { }
        /// <summary>
        /// Requires cropData and every list section in it to be non-null, because ConvertAll is
        /// called directly on each list; the converted lists are new lists in the same order as the
        /// entity's.
        /// </summary>
        public RiceDataFormModel(RiceData cropData)
        {
            farm = new FarmFormModel(cropData.farm);
            crop = new Zaldetor.Web.UI.Commons.Client.CFT.Models.Crops.CropFormModel(cropData.crop);

            pesticides = cropData.pesticides.ConvertAll(p => new PesticideFormModel(p));
            fertilisers = cropData.fertilisers.ConvertAll(p => new FertiliserFormModel(p));
            machinery = cropData.machinery.ConvertAll(p => new MachineryFormModel(p));
            irrigation = cropData.irrigation.ConvertAll(p => new IrrigationFormModel(p));
            // Direct energy is the only section built with an extra argument, passed as true here.
            direct_energy = cropData.direct_energy.ConvertAll(p => new DirectEnergyFormModel(p, true));
            land_management = new LandManagementFormModel(cropData.land_management);
            transport = cropData.transport.ConvertAll(p => new TransportFormModel(p));
            tree_biomass = cropData.tree_biomass.ConvertAll(p => new TreeBiomassFormModel(p));
            co_products = cropData.co_products.ConvertAll(p => new CoProductsFormModel(p));
            processing = cropData.processing.ConvertAll(p => new ProcessingFormModel(p));
            storage = cropData.storage.ConvertAll(p => new StorageFormModel(p));
            flooding = new FloodingFormModel(cropData.flooding);
            green_manure = new GreenManureFormModel(cropData.green_manure);
            waste_water = new WasteWaterFormModel(cropData.waste_water);
            information = new InformationFormModel(cropData.information);

        }

        /// <summary>
        /// Builds a new RiceData with every section converted back by its own ToDbEntity; list
        /// sections are converted element by element, so an empty list yields an empty list, and
        /// the validation summaries are left out.
        /// </summary>
        public RiceData ToDbEntity()
        {
            return new RiceData
            {
                crop = crop.ToDbEntity(),
                farm = farm.ToDbEntity(),
                pesticides = pesticides.ConvertAll(p => p.ToDbEntity()),
                fertilisers = fertilisers.ConvertAll(p => p.ToDbEntity()),
                machinery = machinery.ConvertAll(p => p.ToDbEntity()),
                irrigation = irrigation.ConvertAll(p => p.ToDbEntity()),
                direct_energy = direct_energy.ConvertAll(p => p.ToDbEntity()),
                land_management = land_management.ToDbEntity(),
                transport = transport.ConvertAll(p => p.ToDbEntity()),
                tree_biomass = tree_biomass.ConvertAll(p => p.ToDbEntity()),
                co_products = co_products.ConvertAll(p => p.ToDbEntity()),
                processing = processing.ConvertAll(p => p.ToDbEntity()),
                storage = storage.ConvertAll(p => p.ToDbEntity()),
                waste_water = waste_water.ToDbEntity(),
                flooding = flooding.ToDbEntity(),
                green_manure = green_manure.ToDbEntity(),
                information = information.ToDbEntity(),
            };
        }

        /// <summary>
        /// Single sections use RuleFor with their validator, while list sections use RuleForEach so
        /// that each element is checked and its errors are reported against its index.
        /// </summary>
        public class RiceDataValidator : AbstractValidator<RiceDataFormModel>
        {
            public RiceDataValidator()
            {
                RuleFor(x => x.crop).SetValidator(new Zaldetor.Web.UI.Commons.Client.CFT.Models.Crops.CropFormModel.CropValidator());
                RuleFor(x => x.farm).SetValidator(new FarmFormModel.FarmFormValidator());
                RuleFor(x => x.flooding).SetValidator(new FloodingFormModel.FloodingValidator());
                RuleFor(x => x.green_manure).SetValidator(new GreenManureFormModel.GreenManureValidator());
                RuleForEach(x => x.storage).SetValidator(new StorageFormModel.StorageValidator());
                RuleForEach(x => x.co_products).SetValidator(new CoProductsFormModel.CoProductsValidator());
                RuleForEach(x => x.pesticides).SetValidator(new PesticideFormModel.PesticideValidator());
                RuleForEach(x => x.fertilisers).SetValidator(new FertiliserFormModel.FertiliserValidator());
                RuleForEach(x => x.machinery).SetValidator(new MachineryFormModel.MachineryValidator());
                RuleForEach(x => x.irrigation).SetValidator(new IrrigationFormModel.IrrigationValidator());
                RuleForEach(x => x.direct_energy).SetValidator(new DirectEnergyFormModel.DirectEnergyValidator());
                RuleForEach(x => x.transport).SetValidator(new TransportFormModel.TransportValidator());


            }
            /// <summary>
            /// Returns true as soon as one grazing entry names a herd section whose phase matches
            /// and which has more than zero animals; an empty grazing list gives false. Only the
            /// first section with a matching phase is looked at, so with phases A (0 animals) then
            /// A (5 animals), a grazing entry for A gives false.
            /// </summary>
            public bool HaveHerdSection(List<HerdSectionFormModel> herd_sections, List<GrazingFormModel> grazing)
            {
                foreach (var g in grazing)
                {
                    var herd_secion = herd_sections.Where(c => c.phase == g.herd_section).FirstOrDefault();
                    if (herd_secion != null && herd_secion.animals > 0) return true;
                }

                return false;
            }
            /// <summary>
            /// Checks only the named property: the whole validator runs asynchronously, but
            /// IncludeProperties limits it to the rules for propertyName. The model is cast to
            /// RiceDataFormModel, so another type throws InvalidCastException; a valid result gives
            /// an empty array, otherwise the error messages.
            /// </summary>
            public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
            {
                var result = await ValidateAsync(ValidationContext<RiceDataFormModel>.CreateWithOptions((RiceDataFormModel)model, x => x.IncludeProperties(propertyName)));
                if (result.IsValid)
                    return Array.Empty<string>();
                return result.Errors.Select(e => e.ErrorMessage);
            };

        }
    }
}

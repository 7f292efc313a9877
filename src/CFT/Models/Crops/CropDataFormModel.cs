/*
 * Holds the editable form state for one crop data record, with one form model or list of form
 * models per section, from farm and crop details through inputs, energy, transport, processing and
 * storage to waste water and information. The second constructor builds this state from a CropData
 * entity, and ToDbEntity turns it back into a new entity. The nested validator applies each
 * section's FluentValidation validator to the whole model. Its ValidateValue delegate checks one
 * named property at a time and returns error messages. Nothing in this class writes the validation
 * summary lists or the live weight flag.
 */
using Zaldetor.Model.CFT.Crops;
using Zaldetor.Web.UI.Commons.Client.CFT.Models.Misc;
using FluentValidation;
using MudBlazor;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Zaldetor.Web.UI.Commons.Client.CFT.Models.Crops
{
    public class CropDataFormModel
    {
        /// <summary>
        /// Every section starts as an empty form model or empty list, so a form made with the
        /// parameterless constructor can bind to any section without null checks.
        /// </summary>
        public FarmFormModel farm { get; set; } = new FarmFormModel();
        public CropFormModel crop { get; set; } = new CropFormModel();
        public List<PesticideFormModel> pesticides { get; set; } = new List<PesticideFormModel>();
        public List<FertiliserFormModel> fertilisers { get; set; } = new List<FertiliserFormModel>();
        public List<MachineryFormModel> machinery { get; set; } = new List<MachineryFormModel>();
        public List<IrrigationFormModel> irrigation { get; set; } = new List<IrrigationFormModel>();
        public List<DirectEnergyFormModel> direct_energy { get; set; } = new List<DirectEnergyFormModel>();
        public LandManagementFormModel land_management { get; set; } = new LandManagementFormModel();
        public List<TransportFormModel> transport { get; set; } = new List<TransportFormModel>();
        public List<TreeBiomassFormModel> tree_biomass { get; set; } = new List<TreeBiomassFormModel>();
        public List<CoProductsFormModel> co_products { get; set; } = new List<CoProductsFormModel>();
        public List<ProcessingFormModel> processing { get; set; } = new List<ProcessingFormModel>();
        public List<StorageFormModel> storage { get; set; } = new List<StorageFormModel>();
        public WasteWaterFormModel waste_water { get; set; } = new WasteWaterFormModel();
        public InformationFormModel information { get; set; } = new InformationFormModel();

        /// <summary>
        /// The summary lists are public fields, not properties. Neither the entity constructor nor
        /// ToDbEntity copies them, so they hold only what the surrounding UI puts in them.
        /// </summary>
        public List<ValidationSummaryFormModel> ValidationSummary = new List<ValidationSummaryFormModel>();

        public List<ValidationSummaryFormModel> GeneralValidationSummary = new List<ValidationSummaryFormModel>();

        public List<ValidationSummaryFormModel> CropValidationSummary = new List<ValidationSummaryFormModel>();

        public List<ValidationSummaryFormModel> InputValidationSummary = new List<ValidationSummaryFormModel>();

        public List<ValidationSummaryFormModel> EnergyValidationSummary = new List<ValidationSummaryFormModel>();

        public List<ValidationSummaryFormModel> WaterUseValidationSummary = new List<ValidationSummaryFormModel>();

        public List<ValidationSummaryFormModel> TransportValidationSummary = new List<ValidationSummaryFormModel>();

        public bool IsLiveWeightError = false;

        public CropDataFormModel()
        {
        }

        /// <summary>
        /// Each list section is mapped item by item with ConvertAll, which builds a new list of
        /// form models. A null list on the entity would throw here, because ConvertAll is called on
        /// it directly.
        /// </summary>
        public CropDataFormModel(CropData cropData)
        {
            farm = new FarmFormModel(cropData.farm);
            crop = new CropFormModel(cropData.crop);
            pesticides = cropData.pesticides.ConvertAll(p => new PesticideFormModel(p));
            fertilisers = cropData.fertilisers.ConvertAll(p => new FertiliserFormModel(p));
            machinery = cropData.machinery.ConvertAll(p => new MachineryFormModel(p));
            irrigation = cropData.irrigation.ConvertAll(p => new IrrigationFormModel(p));            
            // Direct energy is the only section whose form model constructor takes an extra
            // argument, and this path always passes true.
            direct_energy = cropData.direct_energy.ConvertAll(p => new DirectEnergyFormModel(p, true));
            land_management = new LandManagementFormModel(cropData.land_management);
            transport = cropData.transport.ConvertAll(p => new TransportFormModel(p));
            tree_biomass = cropData.tree_biomass.ConvertAll(p => new TreeBiomassFormModel(p));
            co_products = cropData.co_products.ConvertAll(p => new CoProductsFormModel(p));
            processing = cropData.processing.ConvertAll(p => new ProcessingFormModel(p));
            storage = cropData.storage.ConvertAll(p => new StorageFormModel(p));
            waste_water = new WasteWaterFormModel(cropData.waste_water);
            information = new InformationFormModel(cropData.information);
        }

        /// <summary>
        /// Builds a fresh CropData from the current form state by calling each section's own
        /// ToDbEntity. No validation runs here, so whatever the sections hold is converted as it
        /// stands.
        /// </summary>
        public CropData ToDbEntity()
        {
            return new CropData()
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
                information = information.ToDbEntity()
            };
        }
        
        /// <summary>
        /// Covers the crop, farm, storage, co-products, inputs, energy and transport sections, plus
        /// waste water when its flag is set. Tree biomass, processing, land management and
        /// information get no rules here.
        /// </summary>
        public class CropDataValidator : AbstractValidator<CropDataFormModel>
        {
            public CropDataValidator()
            {
                RuleFor(x => x.crop).SetValidator(new CropFormModel.CropValidator());

                // Waste water rules apply only while isWasteWaterEmissions is true, so values left
                // in waste water fields with the flag off produce no errors.
                When(x => x.waste_water.isWasteWaterEmissions, () =>
                {
                    RuleFor(x => x.waste_water).SetValidator(new WasteWaterFormModel.WasteWaterValidator());
                });

                RuleFor(x => x.farm).SetValidator(new FarmFormModel.FarmFormValidator());

                // RuleForEach validates every element separately and reports errors against its
                // index, while an empty list passes.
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
            /// Returns true as soon as any grazing entry names a phase whose first matching herd
            /// section has more than zero animals. For example, grazing "A" with herd sections [A:
            /// 0 animals, A: 5 animals] gives false, because only the first match is checked. Empty
            /// grazing returns false, and the constructor never calls this.
            /// </summary>
            public bool HaveHerdSection(List<HerdSectionFormModel> herd_sections, List<GrazingFormModel> grazing)
            {
                foreach (var g in grazing)
                {
                    var match = herd_sections.Where(c => c.phase == g.herd_section).FirstOrDefault();
                    if (match != null)
                        if (match.animals > 0)
                            return true;
                }
                return false;
            }
            /// <summary>
            /// Validates the whole model but, through IncludeProperties, keeps only the rules for
            /// the named property, returning an empty array when they pass and otherwise the error
            /// messages. The model is cast to CropDataFormModel, so any other object throws
            /// InvalidCastException.
            /// </summary>
            public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
            {
                var result = await ValidateAsync(ValidationContext<CropDataFormModel>.CreateWithOptions((CropDataFormModel)model, x => x.IncludeProperties(propertyName)));
                if (result.IsValid)
                    return Array.Empty<string>();
                return result.Errors.Select(e => e.ErrorMessage);
            };
        }
    }
}

/*
 * Compares an edited set of crop-assessment inputs against its previous version, field by field,
 * and passes each new/old pair to the ChangeHistoryCommon and GHGChangeHistoryCommon helpers
 * together with a dotted path string and one caller-supplied list of PDRPChangedProperty. Single
 * objects (crop, soil, waste water, land management) are walked directly. Each list section
 * (pesticides, machinery, irrigation, carbon changes, tree biomass, co-products, processing,
 * storage) goes through a public method that pairs items by index and a private method that
 * compares one pair. Paths grow by appending segments such as ".crop", ".pesticides[2]" and a
 * field name, so nested calls give paths like "F.crop.soil.ph_id". The methods keep no state; the
 * list is the only thing they share, and call order only changes the order in which the helpers
 * receive fields.
 */
using Zaldetor.Model.CFT.Misc;
using Zaldetor.Model.CFT.Crops;
using Zaldetor.Model.Projects.PDRP;
using System.Collections.Generic;
using System;

namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.ChangeHistory
{
    /// <summary>
    /// A stateless set of static methods; nothing has to be created or initialised before calling
    /// them.
    /// </summary>
    public class GHGCropChangeHistoryCommon
    {
        /// <summary>
        /// Compares the scalar fields of a crop and hands its soil to GetChangedPropertySoil.
        /// newCrop, oldCrop and their field_size and residue must all be non-null, because members
        /// are read from them directly. Each path is parameterName + ".crop." + field, for example
        /// "F.crop.harvesting_year".
        /// </summary>
        public static void GetChangedPropertyCrop(List<PDRPChangedProperty> modelList, Crop newCrop, Crop oldCrop, string parameterName)
        {
            ChangeHistoryCommon.GetChangedProperty(modelList, newCrop.type, oldCrop.type, parameterName + ".crop.type");
            ChangeHistoryCommon.GetChangedPropertyForInt(modelList, newCrop.harvesting_year, oldCrop.harvesting_year, parameterName + ".crop.harvesting_year");
            ChangeHistoryCommon.GetChangedProperty(modelList, newCrop.feed_type, oldCrop.feed_type, parameterName + ".crop.feed_type");
            // Passes parameterName + ".crop" rather than the bare name, because
            // GetChangedPropertySoil adds ".soil.<field>" itself; the result is
            // "F.crop.soil.texture_id".
            GHGCropChangeHistoryCommon.GetChangedPropertySoil(modelList, newCrop.soil, oldCrop.soil, parameterName + ".crop");
            // The field size is split into its Value, compared as a double, and its Unit, compared
            // as an int, so a unit change and a numeric change each get their own path.
            ChangeHistoryCommon.GetChangedPropertyForDouble(modelList, newCrop.field_size.Value, oldCrop.field_size.Value, parameterName + ".crop.field_size.Value");
            ChangeHistoryCommon.GetChangedPropertyForInt(modelList, newCrop.field_size.Unit, oldCrop.field_size.Unit, parameterName + ".crop.field_size.Unit");
            GHGChangeHistoryCommon.GetChangedPropertyCommon(modelList, newCrop.product_fresh, oldCrop.product_fresh, parameterName + ".crop.product_fresh");
            GHGChangeHistoryCommon.GetChangedPropertyCommon(modelList, newCrop.product_finished, oldCrop.product_finished, parameterName + ".crop.product_finished");
            // Reaches through residue to compare management, so residue must be set on both crops.
            ChangeHistoryCommon.GetChangedProperty(modelList, newCrop.residue.management, oldCrop.residue.management, parameterName + ".crop.residue.management");
            GHGChangeHistoryCommon.GetChangedPropertyCommon(modelList, newCrop.seed_amount, oldCrop.seed_amount, parameterName + ".crop.seed_amount");
            ChangeHistoryCommon.GetChangedPropertyForInt(modelList, newCrop.irrigation_calculation_type, oldCrop.irrigation_calculation_type, parameterName + ".crop.irrigation_calculation_type");
        }

        /// <summary>
        /// Compares soil inputs: the four lookup ids as ints and the two custom values as doubles,
        /// each under parameterName + ".soil.&lt;field&gt;". Both soil objects must be non-null.
        /// </summary>
        public static void GetChangedPropertySoil(List<PDRPChangedProperty> modelList, Soil newSoil, Soil oldSoil, string parameterName)
        {
            ChangeHistoryCommon.GetChangedPropertyForInt(modelList, newSoil.texture_id, oldSoil.texture_id, parameterName + ".soil.texture_id");
            ChangeHistoryCommon.GetChangedPropertyForInt(modelList, newSoil.organic_matter_id, oldSoil.organic_matter_id, parameterName + ".soil.organic_matter_id");
            ChangeHistoryCommon.GetChangedPropertyForInt(modelList, newSoil.drainage_id, oldSoil.drainage_id, parameterName + ".soil.drainage_id");
            ChangeHistoryCommon.GetChangedPropertyForInt(modelList, newSoil.ph_id, oldSoil.ph_id, parameterName + ".soil.ph_id");
            ChangeHistoryCommon.GetChangedPropertyForDouble(modelList, newSoil.organic_matter_custom, oldSoil.organic_matter_custom, parameterName + ".soil.organic_matter_custom");
            ChangeHistoryCommon.GetChangedPropertyForDouble(modelList, newSoil.custom_measured_years_ago, oldSoil.custom_measured_years_ago, parameterName + ".soil.custom_measured_years_ago");
        }
        /// <summary>
        /// Pairs pesticides by list position and compares each pair, driving the loop from
        /// whichever list is longer so that no index on either side is skipped. A position that
        /// only one list has is compared against a freshly constructed Pesticide, so the missing
        /// side carries that object's default values. Example: 3 new and 1 old compare
        /// new[0]/old[0], then new[1] and new[2] each against new Pesticide(), under
        /// "F.pesticides[0]" to "F.pesticides[2]". Both lists must be non-null, and two empty lists
        /// lead to no calls.
        /// </summary>
        public static void GetChangedPropertyPesticide(List<PDRPChangedProperty> model, List<Pesticide> newPesticides, List<Pesticide> oldPesticides, string formName)
        {
            // Equal counts take this branch, so lists of the same length are compared strictly
            // pairwise with no padding.
            if (newPesticides.Count >= oldPesticides.Count)
            {
                int i = 0;
                foreach (Pesticide newPesticide in newPesticides)
                {
                    // Pairing is by position, not identity: inserting a pesticide at index 0
                    // shifts every later entry, so each of them is compared against a different
                    // old item and may differ on every field.
                    Pesticide oldPesticide = i < oldPesticides.Count ? oldPesticides[i] : new Pesticide();
                    PesticideChangedProperty(model, newPesticide, oldPesticide, $"{formName}.pesticides[{i}]");
                    i++;
                }
            }
            else if (newPesticides.Count < oldPesticides.Count)
            {
                int i = 0;
                foreach (Pesticide oldPesticide in oldPesticides)
                {
                    // The padding object takes the new position, so the argument order stays new
                    // first and old second, as in the first branch.
                    Pesticide newPesticide = i < newPesticides.Count ? newPesticides[i] : new Pesticide();
                    PesticideChangedProperty(model, newPesticide, oldPesticide, $"{formName}.pesticides[{i}]");
                    i++;
                }
            }
        }
        /// <summary>
        /// Compares one pesticide pair. formName already carries the index, for example
        /// "F.pesticides[1]", so paths come out as "F.pesticides[1].type_id". Notes is read from
        /// the Notes member but recorded under the lower-case ".notes".
        /// </summary>
        private static void PesticideChangedProperty(List<PDRPChangedProperty> model, Pesticide newPesticide, Pesticide oldPesticide, string formName)
        {
            ChangeHistoryCommon.GetChangedPropertyForInt(model, newPesticide.type_id, oldPesticide.type_id, formName + ".type_id");
            ChangeHistoryCommon.GetChangedPropertyForInt(model, newPesticide.category_id, oldPesticide.category_id, formName + ".category_id");
            ChangeHistoryCommon.GetChangedPropertyForInt(model, newPesticide.percentage_rate, oldPesticide.percentage_rate, formName + ".percentage_rate");
            GHGChangeHistoryCommon.GetChangedPropertyCommon(model, newPesticide.application_rate, oldPesticide.application_rate, formName + ".application_rate");
            ChangeHistoryCommon.GetChangedProperty(model, newPesticide.Notes, oldPesticide.Notes, formName + ".notes");
        }
        /// <summary>
        /// Uses the same index pairing as GetChangedPropertyPesticide, applied to machinery under
        /// "F.machinery[i]". The longer list drives the loop, and a missing side is a new
        /// Machinery().
        /// </summary>
        public static void GetChangedPropertyMachinery(List<PDRPChangedProperty> model, List<Machinery> newMachinerys, List<Machinery> oldMachinerys, string formName)
        {
            if (newMachinerys.Count >= oldMachinerys.Count)
            {
                int i = 0;
                foreach (Machinery newMachinery in newMachinerys)
                {
                    Machinery oldMachinery = i < oldMachinerys.Count ? oldMachinerys[i] : new Machinery();
                    MachineryChangedProperty(model, newMachinery, oldMachinery, $"{formName}.machinery[{i}]");
                    i++;
                }
            }
            else if (newMachinerys.Count < oldMachinerys.Count)
            {
                int i = 0;
                foreach (Machinery oldMachinery in oldMachinerys)
                {
                    Machinery newMachinery = i < newMachinerys.Count ? newMachinerys[i] : new Machinery();
                    MachineryChangedProperty(model, newMachinery, oldMachinery, $"{formName}.machinery[{i}]");
                    i++;
                }
            }
        }
        /// <summary>
        /// Compares one machinery pair using the plain, double and int helpers. The item's own
        /// machinery field gets a doubled segment, for example "F.machinery[0].machinery".
        /// </summary>
        private static void MachineryChangedProperty(List<PDRPChangedProperty> model, Machinery newMachinery, Machinery oldMachinery, string formName)
        {
            ChangeHistoryCommon.GetChangedProperty(model, newMachinery.category, oldMachinery.category, formName + ".category");
            ChangeHistoryCommon.GetChangedPropertyForDouble(model, newMachinery.operations, oldMachinery.operations, formName + ".operations");
            ChangeHistoryCommon.GetChangedProperty(model, newMachinery.machinery, oldMachinery.machinery, formName + ".machinery");
            ChangeHistoryCommon.GetChangedProperty(model, newMachinery.fuel_type, oldMachinery.fuel_type, formName + ".fuel_type");
            ChangeHistoryCommon.GetChangedProperty(model, newMachinery.notes, oldMachinery.notes, formName + ".notes");
            ChangeHistoryCommon.GetChangedPropertyForInt(model, newMachinery.number_of_bales, oldMachinery.number_of_bales, formName + ".number_of_bales");
        }
        /// <summary>
        /// Pairs irrigation entries by index under "F.irrigation[i]"; with 2 new and 4 old entries,
        /// old[2] and old[3] are each compared against a new Irrigation().
        /// </summary>
        public static void GetChangedPropertyIrrigation(List<PDRPChangedProperty> model, List<Irrigation> newIrrigations, List<Irrigation> oldIrrigations, string formName)
        {
            if (newIrrigations.Count >= oldIrrigations.Count)
            {
                int i = 0;
                foreach (Irrigation newIrrigation in newIrrigations)
                {
                    Irrigation oldIrrigation = i < oldIrrigations.Count ? oldIrrigations[i] : new Irrigation();
                    IrrigationChangedProperty(model, newIrrigation, oldIrrigation, $"{formName}.irrigation[{i}]");
                    i++;
                }
            }
            else if (newIrrigations.Count < oldIrrigations.Count)
            {
                int i = 0;
                foreach (Irrigation oldIrrigation in oldIrrigations)
                {
                    Irrigation newIrrigation = i < newIrrigations.Count ? newIrrigations[i] : new Irrigation();
                    IrrigationChangedProperty(model, newIrrigation, oldIrrigation, $"{formName}.irrigation[{i}]");
                    i++;
                }
            }
        }
        /// <summary>
        /// Compares one irrigation pair. method, power_source and water_source go through the int
        /// helper, allocation through the double helper, and pumping_depth, horizontal_distance and
        /// water_added through GHGChangeHistoryCommon.GetChangedPropertyCommon.
        /// </summary>
        private static void IrrigationChangedProperty(List<PDRPChangedProperty> model, Irrigation newIrrigation, Irrigation oldIrrigation, string formName)
        {
            ChangeHistoryCommon.GetChangedPropertyForInt(model, newIrrigation.method, oldIrrigation.method, formName + ".method");
            ChangeHistoryCommon.GetChangedPropertyForDouble(model, newIrrigation.allocation, oldIrrigation.allocation, formName + ".allocation");
            GHGChangeHistoryCommon.GetChangedPropertyCommon(model, newIrrigation.pumping_depth, oldIrrigation.pumping_depth, formName + ".pumping_depth");
            GHGChangeHistoryCommon.GetChangedPropertyCommon(model, newIrrigation.horizontal_distance, oldIrrigation.horizontal_distance, formName + ".horizontal_distance");
            GHGChangeHistoryCommon.GetChangedPropertyCommon(model, newIrrigation.water_added, oldIrrigation.water_added, formName + ".water_added");
            ChangeHistoryCommon.GetChangedPropertyForInt(model, newIrrigation.power_source, oldIrrigation.power_source, formName + ".power_source");
            ChangeHistoryCommon.GetChangedPropertyForInt(model, newIrrigation.water_source, oldIrrigation.water_source, formName + ".water_source");
        }
        /// <summary>
        /// Land management contributes only its carbon_changes list. The ".land_management" segment
        /// is added here, so entries appear as "F.land_management.carbon_changes[i]". Both objects
        /// must be non-null.
        /// </summary>
        public static void GetChangedPropertyLandManagement(List<PDRPChangedProperty> model, LandManagement newLandManagement, LandManagement oldLandManagement, string formName)
        {
            GetChangedPropertyCarbonChanges(model, newLandManagement.carbon_changes, oldLandManagement.carbon_changes, formName + ".land_management");
        }
        /// <summary>
        /// Pairs carbon change entries by index, following the same rules as the other list
        /// methods. A missing side is a new CarbonChanges(), whose nested members
        /// CarbonChangesChangedProperty then reads.
        /// </summary>
        public static void GetChangedPropertyCarbonChanges(List<PDRPChangedProperty> model, List<CarbonChanges> newCarbonChangess, List<CarbonChanges> oldCarbonChangess, string formName)
        {
            if (newCarbonChangess.Count >= oldCarbonChangess.Count)
            {
                int i = 0;
                foreach (CarbonChanges newCarbonChanges in newCarbonChangess)
                {
                    CarbonChanges oldCarbonChanges = i < oldCarbonChangess.Count ? oldCarbonChangess[i] : new CarbonChanges();
                    CarbonChangesChangedProperty(model, newCarbonChanges, oldCarbonChanges, $"{formName}.carbon_changes[{i}]");
                    i++;
                }
            }
            else if (newCarbonChangess.Count < oldCarbonChangess.Count)
            {
                int i = 0;
                foreach (CarbonChanges oldCarbonChanges in oldCarbonChangess)
                {
                    CarbonChanges newCarbonChanges = i < newCarbonChangess.Count ? newCarbonChangess[i] : new CarbonChanges();
                    CarbonChangesChangedProperty(model, newCarbonChanges, oldCarbonChanges, $"{formName}.carbon_changes[{i}]");
                    i++;
                }
            }
        }
        /// <summary>
        /// Compares year_of_change and allocation as ints, then three from/to pairs through
        /// ChangedPropertyLandManagementCommon, giving paths such as
        /// "F.land_management.carbon_changes[0].tillage.to".
        /// </summary>
        private static void CarbonChangesChangedProperty(List<PDRPChangedProperty> model, CarbonChanges newCarbonChanges, CarbonChanges oldCarbonChanges, string formName)
        {
            ChangeHistoryCommon.GetChangedPropertyForInt(model, newCarbonChanges.year_of_change, oldCarbonChanges.year_of_change, formName + ".year_of_change");
            ChangeHistoryCommon.GetChangedPropertyForInt(model, newCarbonChanges.allocation, oldCarbonChanges.allocation, formName + ".allocation");
            // Reads land_use, tillage and inputs from both sides, so these must be non-null on
            // every item compared, padded ones included.
            GHGCropChangeHistoryCommon.ChangedPropertyLandManagementCommon(model, newCarbonChanges.land_use, oldCarbonChanges.land_use, formName + ".land_use");
            GHGCropChangeHistoryCommon.ChangedPropertyLandManagementCommon(model, newCarbonChanges.tillage, oldCarbonChanges.tillage, formName + ".tillage");
            GHGCropChangeHistoryCommon.ChangedPropertyLandManagementCommon(model, newCarbonChanges.inputs, oldCarbonChanges.inputs, formName + ".inputs");
        }
        /// <summary>
        /// Compares the from and to values of one land-management pairing under parameterName +
        /// ".from" and ".to". The method is public, so it can be called with any prefix.
        /// </summary>
        public static void ChangedPropertyLandManagementCommon(List<PDRPChangedProperty> modelList, LandManagementCommon newCommon, LandManagementCommon oldCommon, string parameterName)
        {
            ChangeHistoryCommon.GetChangedProperty(modelList, newCommon.from, oldCommon.from, parameterName + ".from");
            ChangeHistoryCommon.GetChangedProperty(modelList, newCommon.to, oldCommon.to, parameterName + ".to");
        }
        /// <summary>
        /// Pairs tree biomass entries by index under "F.tree_biomass[i]"; a missing side is a new
        /// TreeBiomass().
        /// </summary>
        public static void GetChangedPropertyTreeBiomass(List<PDRPChangedProperty> model, List<TreeBiomass> newTreeBiomasss, List<TreeBiomass> oldTreeBiomasss, string formName)
        {
            if (newTreeBiomasss.Count >= oldTreeBiomasss.Count)
            {
                int i = 0;
                foreach (TreeBiomass newTreeBiomass in newTreeBiomasss)
                {
                    TreeBiomass oldTreeBiomass = i < oldTreeBiomasss.Count ? oldTreeBiomasss[i] : new TreeBiomass();
                    TreeBiomassChangedProperty(model, newTreeBiomass, oldTreeBiomass, $"{formName}.tree_biomass[{i}]");
                    i++;
                }
            }
            else if (newTreeBiomasss.Count < oldTreeBiomasss.Count)
            {
                int i = 0;
                foreach (TreeBiomass oldTreeBiomass in oldTreeBiomasss)
                {
                    TreeBiomass newTreeBiomass = i < newTreeBiomasss.Count ? newTreeBiomasss[i] : new TreeBiomass();
                    TreeBiomassChangedProperty(model, newTreeBiomass, oldTreeBiomass, $"{formName}.tree_biomass[{i}]");
                    i++;
                }
            }
        }
        /// <summary>
        /// tree_type goes through the plain helper, while the density, size and tree-count delta
        /// values all go through GHGChangeHistoryCommon.GetChangedPropertyCommon.
        /// </summary>
        private static void TreeBiomassChangedProperty(List<PDRPChangedProperty> model, TreeBiomass newTreeBiomass, TreeBiomass oldTreeBiomass, string formName)
        {
            ChangeHistoryCommon.GetChangedProperty(model, newTreeBiomass.tree_type, oldTreeBiomass.tree_type, formName + ".tree_type");
            GHGChangeHistoryCommon.GetChangedPropertyCommon(model, newTreeBiomass.density_last_year, oldTreeBiomass.density_last_year, formName + ".density_last_year");
            GHGChangeHistoryCommon.GetChangedPropertyCommon(model, newTreeBiomass.size_last_year, oldTreeBiomass.size_last_year, formName + ".size_last_year");
            GHGChangeHistoryCommon.GetChangedPropertyCommon(model, newTreeBiomass.size_this_year, oldTreeBiomass.size_this_year, formName + ".size_this_year");
            GHGChangeHistoryCommon.GetChangedPropertyCommon(model, newTreeBiomass.num_trees_delta, oldTreeBiomass.num_trees_delta, formName + ".num_trees_delta");

        }
        /// <summary>
        /// Pairs co-products by index under "F.co_products[i]"; with equal counts, each co-product
        /// is compared only with the one at the same position.
        /// </summary>
        public static void GetChangedPropertyCoProducts(List<PDRPChangedProperty> model, List<CoProducts> newCoProductss, List<CoProducts> oldCoProductss, string formName)
        {
            if (newCoProductss.Count >= oldCoProductss.Count)
            {
                int i = 0;
                foreach (CoProducts newCoProducts in newCoProductss)
                {
                    CoProducts oldCoProducts = i < oldCoProductss.Count ? oldCoProductss[i] : new CoProducts();
                    CoProductsChangedProperty(model, newCoProducts, oldCoProducts, $"{formName}.co_products[{i}]");
                    i++;
                }
            }
            else if (newCoProductss.Count < oldCoProductss.Count)
            {
                int i = 0;
                foreach (CoProducts oldCoProducts in oldCoProductss)
                {
                    CoProducts newCoProducts = i < newCoProductss.Count ? newCoProductss[i] : new CoProducts();
                    CoProductsChangedProperty(model, newCoProducts, oldCoProducts, $"{formName}.co_products[{i}]");
                    i++;
                }
            }
        }
        /// <summary>
        /// Compares a co-product's name with the plain helper and its percentage_main_value as an
        /// int.
        /// </summary>
        private static void CoProductsChangedProperty(List<PDRPChangedProperty> model, CoProducts newCoProducts, CoProducts oldCoProducts, string formName)
        {
            ChangeHistoryCommon.GetChangedProperty(model, newCoProducts.name, oldCoProducts.name, formName + ".name");
            ChangeHistoryCommon.GetChangedPropertyForInt(model, newCoProducts.percentage_main_value, oldCoProducts.percentage_main_value, formName + ".percentage_main_value");
        }
        /// <summary>
        /// Pairs processing steps by index under "F.processing[i]"; a missing side is a new
        /// Processing().
        /// </summary>
        public static void GetChangedPropertyProcessing(List<PDRPChangedProperty> model, List<Processing> newProcessings, List<Processing> oldProcessings, string formName)
        {
            if (newProcessings.Count >= oldProcessings.Count)
            {
                int i = 0;
                foreach (Processing newProcessing in newProcessings)
                {
                    Processing oldProcessing = i < oldProcessings.Count ? oldProcessings[i] : new Processing();
                    ProcessingChangedProperty(model, newProcessing, oldProcessing, $"{formName}.processing[{i}]");
                    i++;
                }
            }
            else if (newProcessings.Count < oldProcessings.Count)
            {
                int i = 0;
                foreach (Processing oldProcessing in oldProcessings)
                {
                    Processing newProcessing = i < newProcessings.Count ? newProcessings[i] : new Processing();
                    ProcessingChangedProperty(model, newProcessing, oldProcessing, $"{formName}.processing[{i}]");
                    i++;
                }
            }
        }
        /// <summary>
        /// The _type member keeps its leading underscore in the path, for example
        /// "F.processing[0]._type".
        /// </summary>
        private static void ProcessingChangedProperty(List<PDRPChangedProperty> model, Processing newProcessing, Processing oldProcessing, string formName)
        {
            ChangeHistoryCommon.GetChangedProperty(model, newProcessing._type, oldProcessing._type, formName + "._type");
            ChangeHistoryCommon.GetChangedPropertyForInt(model, newProcessing.allocation, oldProcessing.allocation, formName + ".allocation");
            ChangeHistoryCommon.GetChangedProperty(model, newProcessing.power_source, oldProcessing.power_source, formName + ".power_source");
            ChangeHistoryCommon.GetChangedProperty(model, newProcessing.notes, oldProcessing.notes, formName + ".notes");
        }
        /// <summary>
        /// Pairs storage entries by index under "F.storage[i]"; a missing side is a new Storage().
        /// </summary>
        public static void GetChangedPropertyStorage(List<PDRPChangedProperty> model, List<Storage> newStorages, List<Storage> oldStorages, string formName)
        {
            if (newStorages.Count >= oldStorages.Count)
            {
                int i = 0;
                foreach (Storage newStorage in newStorages)
                {
                    Storage oldStorage = i < oldStorages.Count ? oldStorages[i] : new Storage();
                    StorageChangedProperty(model, newStorage, oldStorage, $"{formName}.storage[{i}]");
                    i++;
                }
            }
            else if (newStorages.Count < oldStorages.Count)
            {
                int i = 0;
                foreach (Storage oldStorage in oldStorages)
                {
                    Storage newStorage = i < newStorages.Count ? newStorages[i] : new Storage();
                    StorageChangedProperty(model, newStorage, oldStorage, $"{formName}.storage[{i}]");
                    i++;
                }
            }
        }
        /// <summary>
        /// Compares one storage pair. The two cipc values are compared as doubles, the three power
        /// sources and notes with the plain helper, stored_allocation as an int, and temperature
        /// and time through GHGChangeHistoryCommon.GetChangedPropertyCommon.
        /// </summary>
        private static void StorageChangedProperty(List<PDRPChangedProperty> model, Storage newStorage, Storage oldStorage, string formName)
        {
            ChangeHistoryCommon.GetChangedPropertyForDouble(model, newStorage.cipc_application, oldStorage.cipc_application, formName + ".cipc_application");
            ChangeHistoryCommon.GetChangedPropertyForDouble(model, newStorage.cipc_dose, oldStorage.cipc_dose, formName + ".cipc_dose");
            ChangeHistoryCommon.GetChangedProperty(model, newStorage.storage_power_source, oldStorage.storage_power_source, formName + ".storage_power_source");
            ChangeHistoryCommon.GetChangedProperty(model, newStorage.store_loading_power_source, oldStorage.store_loading_power_source, formName + ".store_loading_power_source");
            ChangeHistoryCommon.GetChangedProperty(model, newStorage.unloading_power_source, oldStorage.unloading_power_source, formName + ".unloading_power_source");
            ChangeHistoryCommon.GetChangedPropertyForInt(model, newStorage.stored_allocation, oldStorage.stored_allocation, formName + ".stored_allocation");
            GHGChangeHistoryCommon.GetChangedPropertyCommon(model, newStorage.temperature, oldStorage.temperature, formName + ".temperature");
            GHGChangeHistoryCommon.GetChangedPropertyCommon(model, newStorage.time, oldStorage.time, formName + ".time");
            ChangeHistoryCommon.GetChangedProperty(model, newStorage.notes, oldStorage.notes, formName + ".notes");
        }
        /// <summary>
        /// Compares a single waste-water block, adding ".waste_water.&lt;field&gt;" to
        /// parameterName, for example "F.waste_water.oxygen_demand_type". Unlike the list methods,
        /// there is no padding here, so both objects must be non-null.
        /// </summary>
        public static void GetChangedPropertyWasteWater(List<PDRPChangedProperty> modelList, WasteWater newWasteWater, WasteWater oldWasteWater, string parameterName)
        {
            GHGChangeHistoryCommon.GetChangedPropertyCommon(modelList, newWasteWater.waste_water_production, oldWasteWater.waste_water_production, parameterName + ".waste_water.waste_water_production");
            GHGChangeHistoryCommon.GetChangedPropertyCommon(modelList, newWasteWater.oxygen_demand, oldWasteWater.oxygen_demand, parameterName + ".waste_water.oxygen_demand");
            ChangeHistoryCommon.GetChangedPropertyForInt(modelList, newWasteWater.oxygen_demand_type, oldWasteWater.oxygen_demand_type, parameterName + ".waste_water.oxygen_demand_type");
            ChangeHistoryCommon.GetChangedPropertyForInt(modelList, newWasteWater.water_treatment_type, oldWasteWater.water_treatment_type, parameterName + ".waste_water.water_treatment_type");
            ChangeHistoryCommon.GetChangedProperty(modelList, newWasteWater.notes, oldWasteWater.notes, parameterName + ".waste_water.notes");
        }
    }
}

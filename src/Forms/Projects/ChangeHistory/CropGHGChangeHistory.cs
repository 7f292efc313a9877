/*
 * Builds a list of PDRPChangedProperty entries for a list of crop GHG records. New and old records
 * are paired by position, and each pair is walked down through its data, result and field
 * sections. One list is created in GetChangedPropertyCropGhg and passed down, so helpers here and
 * in the GHG common classes all receive it, each under a dotted path such as
 * form.cropGhg[0].cropData. Only the top-level method catches exceptions; the other public methods
 * let them propagate to their caller.
 */
using Zaldetor.Model.CFT.Crops;
using Zaldetor.Model.CFT.Misc;
using Zaldetor.Model.Projects.PDRP;

namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.ChangeHistory
{
    public class CropGHGChangeHistory
    {
        /// <summary>
        /// Any exception during the walk ends it early, and the entries added before that point are
        /// still returned.
        /// </summary>
        public static List<PDRPChangedProperty> GetChangedPropertyCropGhg(string formName, List<CropGhg> newModel, List<CropGhg> oldModel)
        {
            var changedList = new List<PDRPChangedProperty>();
            try
            {
                // Equal counts take this branch, and the loop always runs over the longer list so
                // each position is visited once, with the shorter side padded by a fresh CropGhg.
                // With 3 new records and 1 old, indices 1 and 2 are paired with new CropGhg()
                // under form.cropGhg[1] and form.cropGhg[2].
                if (newModel.Count >= oldModel.Count)
                {
                    var index = 0;
                    foreach (var newValue in newModel)
                    {
                        var oldValue = index < oldModel.Count ? oldModel[index] : new CropGhg();
                        GetChangedPropertyCrop(changedList, $"{formName}.cropGhg[{index}]", newValue, oldValue);
                        index++;
                    }
                }
                else
                {
                    var index = 0;
                    foreach (var oldValue in oldModel)
                    {
                        var newValue = index < newModel.Count ? newModel[index] : new CropGhg();
                        GetChangedPropertyCrop(changedList, $"{formName}.cropGhg[{index}]", newValue, oldValue);
                        index++;
                    }
                }
            }
            catch (Exception)
            {
            }
            return changedList;
        }
        /// <summary>
        /// Handles one record pair in this order: the irrigation flag, then the crop data under
        /// .cropData, the crop result under .cropResult, and the fields under the record path
        /// itself. Sections are not null-checked, so a null section throws.
        /// </summary>
        public static void GetChangedPropertyCrop(List<PDRPChangedProperty> model, string formName, CropGhg newModel, CropGhg oldModel)
        {
            ChangeHistoryCommon.GetChangedPropertyForBool(model, newModel.IrrigationNotApplicable, oldModel.IrrigationNotApplicable, $"{formName}.irrigationNotApplicable");
            GetChangedPropertyCropData(model, newModel.CropData, oldModel.CropData, $"{formName}.cropData");
            GetChangedPropertyCropResult(model, newModel.CropResult, oldModel.CropResult, $"{formName}.cropResult");
            GHGChangeHistoryCommon.GetChangedPropertyGhgField(model, newModel.Fields, oldModel.Fields, formName ?? "");
        }
        public static void GetChangedPropertyCropData(List<PDRPChangedProperty> modelList, CropData newValue, CropData oldValue, string parameterName)
        {
            // Every data section receives the same cropData path, with no segment added here, and
            // a null path becomes empty.
            GHGChangeHistoryCommon.GetChangedPropertyFarm(modelList, newValue.farm, oldValue.farm, parameterName??"");
            GHGCropChangeHistoryCommon.GetChangedPropertyCrop(modelList, newValue.crop, oldValue.crop, parameterName??"");
            GHGCropChangeHistoryCommon.GetChangedPropertyPesticide(modelList, newValue.pesticides, oldValue.pesticides, parameterName??"");
            GHGChangeHistoryCommon.GetChangedPropertyFertiliser(modelList, newValue.fertilisers, oldValue.fertilisers, parameterName??"");
            GHGCropChangeHistoryCommon.GetChangedPropertyMachinery(modelList, newValue.machinery, oldValue.machinery, parameterName??"");
            GHGCropChangeHistoryCommon.GetChangedPropertyIrrigation(modelList, newValue.irrigation, oldValue.irrigation, parameterName??"");
            GHGChangeHistoryCommon.GetChangedPropertyDirectEnergy(modelList, newValue.direct_energy, oldValue.direct_energy, parameterName??"");
            GHGCropChangeHistoryCommon.GetChangedPropertyLandManagement(modelList, newValue.land_management, oldValue.land_management, parameterName??"");
            GHGChangeHistoryCommon.GetChangedPropertyTransport(modelList, newValue.transport, oldValue.transport, parameterName??"");
            GHGCropChangeHistoryCommon.GetChangedPropertyTreeBiomass(modelList, newValue.tree_biomass, oldValue.tree_biomass, parameterName??"");
            GHGCropChangeHistoryCommon.GetChangedPropertyCoProducts(modelList, newValue.co_products, oldValue.co_products, parameterName??"");
            GHGCropChangeHistoryCommon.GetChangedPropertyProcessing(modelList, newValue.processing, oldValue.processing, parameterName??"");
            GHGCropChangeHistoryCommon.GetChangedPropertyStorage(modelList, newValue.storage, oldValue.storage, parameterName??"");
            GHGCropChangeHistoryCommon.GetChangedPropertyWasteWater(modelList, newValue.waste_water, oldValue.waste_water, parameterName??"");
        }
        public static void GetChangedPropertyCropResult(List<PDRPChangedProperty> modelList, CropResult newValue, CropResult oldValue, string parameterName)
        {
            // Farm and summary get their own .farm and .summary segments, while total emissions
            // receive the bare cropResult path. A null parameterName gives paths that start with a
            // dot, because only the last call applies the ?? fallback.
            GHGResultChangeHistoryCommon.GetChangedPropertyFarmResult(modelList, newValue.farm, oldValue.farm, parameterName + ".farm");
            GHGResultChangeHistoryCommon.GetChangedPropertySummary(modelList, newValue.summary, oldValue.summary, parameterName + ".summary");
            GHGResultChangeHistoryCommon.GetChangedPropertyTotalEmission(modelList, newValue.total_emissions, oldValue.total_emissions, parameterName??"");
        }
    }
}

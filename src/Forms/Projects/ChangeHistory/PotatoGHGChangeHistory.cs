/*
 * Builds the list of PDRPChangedProperty entries that describe how a new list of PotatoGhg records
 * differs from an old one, with paths rooted at formName.potatoGhg[i]. Records are paired by
 * position: the longer list drives the loop and a default PotatoGhg stands in for the missing
 * side. Each record is compared through its irrigation flag and its data, result and field
 * sections. The farm, crop and result parts are compared by the shared GHG helpers, all appending
 * into one list.
 */
using Zaldetor.Model.CFT.Potatos;
using Zaldetor.Model.Projects.PDRP;
using System.Collections.Generic;

namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.ChangeHistory
{
    public class PotatoGHGChangeHistory
    {
        /// <summary>
        /// A null oldModel counts as an empty list, so every new record is compared against a
        /// default PotatoGhg. newModel must be non-null, since its Count is read directly and there
        /// is no catch here.
        /// </summary>
        public static List<PDRPChangedProperty> GetChangedPropertyPotatoGhg(string formName, List<PotatoGhg> newModel, List<PotatoGhg> oldModel)
        {
            List<PDRPChangedProperty> list = new List<PDRPChangedProperty>();
            // The else branch is reached only when oldModel is non-null and longer than newModel,
            // so iterating oldModel there cannot meet null.
            if (newModel.Count >= (oldModel?.Count ?? 0))
            {

                long index = 0;
                foreach (var newValue in newModel)
                {

                    // Example: 2 new records and a null old list compare new[0] and new[1] each
                    // with a newly constructed PotatoGhg.
                    var oldValue = index < (oldModel?.Count ?? 0) ? oldModel[(int)index] : new PotatoGhg();
                    GetChangedPropertyPotato(list, $"{formName}.potatoGhg[{index}]", newValue, oldValue);
                    index++;
                }

            }
            else
            {


                long index = 0;
                foreach (var potatoGhg in oldModel)
                {

                    var newPotatoGhg = index < newModel.Count ? newModel[(int)index] : new PotatoGhg();
                    GetChangedPropertyPotato(list, $"{formName}.potatoGhg[{index}]", newPotatoGhg, potatoGhg);
                    index++;

                }

            }

            return list;
        }

        /// <summary>
        /// Compares one potato record in a set order: the irrigation flag under
        /// .irrigationNotApplicable, then data and result under their own segments, then the field
        /// list under the record path itself.
        /// </summary>
        public static void GetChangedPropertyPotato(List<PDRPChangedProperty> model, string formName, PotatoGhg newModel, PotatoGhg oldModel)
        {
            ChangeHistoryCommon.GetChangedPropertyForBool(model, newModel.IrrigationNotApplicable, oldModel.IrrigationNotApplicable, formName + ".irrigationNotApplicable");
            GetChangedPropertyPotatoData(model, newModel.PotatoData, oldModel.PotatoData, $"{formName}.potatoData");
            GetChangedPropertyPotatoResult(model, newModel.PotatoResult, oldModel.PotatoResult, $"{formName}.potatoResult");
            GHGChangeHistoryCommon.GetChangedPropertyGhgField(model, newModel.Fields, oldModel.Fields, formName ?? "");
        }

        /// <summary>
        /// Every helper receives the data prefix unchanged, and the call order determines the order
        /// of the entries in the list.
        /// </summary>
        public static void GetChangedPropertyPotatoData(List<PDRPChangedProperty> modelList, PotatoData newValue,
                                         PotatoData oldValue, string parameterName)
        {
            GHGChangeHistoryCommon.GetChangedPropertyFarm(modelList, newValue.farm, oldValue.farm, parameterName ?? "");
            GHGCropChangeHistoryCommon.GetChangedPropertyCrop(modelList, newValue.crop, oldValue.crop, parameterName ?? "");
            GHGCropChangeHistoryCommon.GetChangedPropertyPesticide(modelList, newValue.pesticides, oldValue.pesticides, parameterName ?? "");
            GHGChangeHistoryCommon.GetChangedPropertyFertiliser(modelList, newValue.fertilisers, oldValue.fertilisers, parameterName ?? "");
            GHGCropChangeHistoryCommon.GetChangedPropertyMachinery(modelList, newValue.machinery, oldValue.machinery, parameterName ?? "");
            GHGCropChangeHistoryCommon.GetChangedPropertyIrrigation(modelList, newValue.irrigation, oldValue.irrigation, parameterName ?? "");
            GHGChangeHistoryCommon.GetChangedPropertyDirectEnergy(modelList, newValue.direct_energy, oldValue.direct_energy, parameterName ?? "");
            GHGCropChangeHistoryCommon.GetChangedPropertyLandManagement(modelList, newValue.land_management, oldValue.land_management, parameterName ?? "");
            GHGChangeHistoryCommon.GetChangedPropertyTransport(modelList, newValue.transport, oldValue.transport, parameterName ?? "");
            GHGCropChangeHistoryCommon.GetChangedPropertyTreeBiomass(modelList, newValue.tree_biomass, oldValue.tree_biomass, parameterName ?? "");
            GHGCropChangeHistoryCommon.GetChangedPropertyCoProducts(modelList, newValue.co_products, oldValue.co_products, parameterName ?? "");
            GHGCropChangeHistoryCommon.GetChangedPropertyProcessing(modelList, newValue.processing, oldValue.processing, parameterName ?? "");
            GHGCropChangeHistoryCommon.GetChangedPropertyStorage(modelList, newValue.storage, oldValue.storage, parameterName ?? "");
            GHGCropChangeHistoryCommon.GetChangedPropertyWasteWater(modelList, newValue.waste_water, oldValue.waste_water, parameterName ?? "");
        }

        /// <summary>
        /// farm and summary get their own segments, while total_emissions is passed the bare result
        /// prefix.
        /// </summary>
        public static void GetChangedPropertyPotatoResult(List<PDRPChangedProperty> modelList, PotatoResult newValue,
                                    PotatoResult oldValue, string parameterName)
        {

            GHGResultChangeHistoryCommon.GetChangedPropertyFarmResult(modelList, newValue.farm, oldValue.farm, parameterName + ".farm");
            GHGResultChangeHistoryCommon.GetChangedPropertySummary(modelList, newValue.summary, oldValue.summary, parameterName + ".summary");
            GHGResultChangeHistoryCommon.GetChangedPropertyTotalEmission(modelList, newValue.total_emissions, oldValue.total_emissions, parameterName ?? "");

        }
    }
}

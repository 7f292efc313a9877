/*
 * Builds the list of PDRPChangedProperty entries that describe how a new list of RiceGhg records
 * differs from an old one, with paths rooted at formName.riceGhg[i]. Records are paired by
 * position: the longer list drives the loop and a default RiceGhg fills the missing side. Each
 * record is then compared through its irrigation flag and its data, result and field sections. The
 * data comparison follows the potato form's helper sequence plus two rice-only sections, flooding
 * and green manure, whose private comparers add their own path segments.
 */
using Zaldetor.Model.CFT.Rices;
using Zaldetor.Model.Projects.PDRP;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.ChangeHistory
{
    public class RiceGHGChangeHistory
    {
        /// <summary>
        /// Unlike the potato entry point, this method does not map null lists to empty. Any
        /// exception, including a null list reaching .Count, is swallowed by the empty catch, and
        /// the entries appended so far are returned.
        /// </summary>
        public static List<PDRPChangedProperty> GetChangedPropertyRiceGhg(string formName, List<RiceGhg> newModel, List<RiceGhg> oldModel)
        {

            List<PDRPChangedProperty> list = new List<PDRPChangedProperty>();

            try
            {

                // Equal lengths take this branch. Example: 3 new records and 1 old record compare
                // new[0] with old[0], then new[1] and new[2] each with a newly constructed
                // RiceGhg.
                if (newModel.Count >= oldModel.Count)
                {

                    long index = 0;
                    foreach (var newValue in newModel)
                    {

                        var oldValue = index < oldModel.Count ? oldModel[(int)index] : new RiceGhg();
                        GetChangedPropertyRice(list, $"{formName}.riceGhg[{index}]", newValue, oldValue);
                        index++;
                    }

                }
                else
                {


                    // The old list is longer, so it drives the loop and removed records are still
                    // compared. A default RiceGhg serves as the new side, and the argument order
                    // stays new-then-old.
                    long index = 0;
                    foreach (var riceGhg in oldModel)
                    {

                        var newRiceGhg = index < newModel.Count ? newModel[(int)index] : new RiceGhg();
                        GetChangedPropertyRice(list, $"{formName}.riceGhg[{index}]", newRiceGhg, riceGhg);
                        index++;

                    }

                }

            }
            catch (Exception)
            {


            }

            return list;
        }

        /// <summary>
        /// Compares one rice record in a set order: irrigation flag, data, result, then the field
        /// list under the record path itself.
        /// </summary>
        public static void GetChangedPropertyRice(List<PDRPChangedProperty> model, string formName, RiceGhg newModel, RiceGhg oldModel)
        {
            ChangeHistoryCommon.GetChangedPropertyForBool(model, newModel.IrrigationNotApplicable, oldModel.IrrigationNotApplicable, formName + ".irrigationNotApplicable");
            GetChangedPropertyRiceData(model, newModel.RiceData, oldModel.RiceData, $"{formName}.riceData");
            GetChangedPropertyRiceResult(model, newModel.RiceResult, oldModel.RiceResult, $"{formName}.riceResult");
            GHGChangeHistoryCommon.GetChangedPropertyGhgField(model, newModel.Fields, oldModel.Fields, formName ?? "");
        }

        /// <summary>
        /// Matches the potato data sequence except that flooding and green manure are compared
        /// between storage and waste water. All helpers receive the data prefix unchanged.
        /// </summary>
        public static void GetChangedPropertyRiceData(List<PDRPChangedProperty> modelList, RiceData newValue,
                                         RiceData oldValue, string parameterName)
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
            // These private helpers get the bare data prefix, so they append .flooding and
            // .green_manure themselves.
            GetChangedPropertyFlooding(modelList, newValue.flooding, oldValue.flooding, parameterName ?? "");
            GetChangedPropertyGreenManure(modelList, newValue.green_manure, oldValue.green_manure, parameterName ?? "");
            GHGCropChangeHistoryCommon.GetChangedPropertyWasteWater(modelList, newValue.waste_water, oldValue.waste_water, parameterName ?? "");
        }

        /// <summary>
        /// farm and summary get their own segments, while total_emissions receives the bare result
        /// prefix.
        /// </summary>
        public static void GetChangedPropertyRiceResult(List<PDRPChangedProperty> modelList, RiceResult newValue,
                                              RiceResult oldValue, string parameterName)
        {
            GHGResultChangeHistoryCommon.GetChangedPropertyFarmResult(modelList, newValue.farm, oldValue.farm, parameterName + ".farm");
            GHGResultChangeHistoryCommon.GetChangedPropertySummary(modelList, newValue.summary, oldValue.summary, parameterName + ".summary");
            GHGResultChangeHistoryCommon.GetChangedPropertyTotalEmission(modelList, newValue.total_emissions, oldValue.total_emissions, parameterName ?? "");
        }

        /// <summary>
        /// Compares the three flooding properties under prefix.flooding: the two stage values with
        /// the generic overload and time_under_cultivation with the GHG helper.
        /// </summary>
        private static void GetChangedPropertyFlooding(List<PDRPChangedProperty> modelList, Flooding newFlooding, Flooding oldFlooding, string parameterName)
        {

            ChangeHistoryCommon.GetChangedProperty(modelList, newFlooding.before_cultivation, oldFlooding.before_cultivation, parameterName + ".flooding.before_cultivation");
            ChangeHistoryCommon.GetChangedProperty(modelList, newFlooding.during_cultivation, oldFlooding.during_cultivation, parameterName + ".flooding.during_cultivation");
            GHGChangeHistoryCommon.GetChangedPropertyCommon(modelList, newFlooding.time_under_cultivation, oldFlooding.time_under_cultivation, parameterName + ".flooding.time_under_cultivation");

        }

        /// <summary>
        /// Compares the single amount property under the path prefix.green_manure.amount.
        /// </summary>
        private static void GetChangedPropertyGreenManure(List<PDRPChangedProperty> modelList, GreenManure newGreenManure, GreenManure oldGreenManure, string parameterName)
        {
            GHGChangeHistoryCommon.GetChangedPropertyCommon(modelList, newGreenManure.amount, oldGreenManure.amount, parameterName + ".green_manure.amount");

        }
    }
}

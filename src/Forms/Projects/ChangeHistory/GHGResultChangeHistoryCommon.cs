/*
 * Compares a farm's result data against its previous version and passes each new/old pair, with a
 * dotted path, to ChangeHistoryCommon helpers along with a shared list of PDRPChangedProperty.
 * GetChangedPropertySummary walks two string lists by index and uses string.Empty where one side
 * is shorter. GetChangedPropertyTotalEmission pairs emission entries by position and hands each
 * pair to a private per-item method. The methods keep no state of their own.
 */
using Zaldetor.Model.CFT.Misc;
using Zaldetor.Model.CFT.Crops;
using Zaldetor.Model.Projects.PDRP;
using System.Collections.Generic;
using System;

namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.ChangeHistory
{
    public class GHGResultChangeHistoryCommon
    {
        /// <summary>
        /// Only farm_identifier is compared for a farm result, and both values must be non-null.
        /// </summary>
        public static void GetChangedPropertyFarmResult(List<PDRPChangedProperty> modelList, FarmResult newValue, FarmResult oldValue, string parameterName)
        {
            ChangeHistoryCommon.GetChangedProperty(modelList, newValue.farm_identifier, oldValue.farm_identifier, parameterName + ".farm_identifier");
        }
        /// <summary>
        /// Compares the two scalar summary fields, then each emissions list by position, with the
        /// longer list driving the loop. Example: 2 new and 3 old per-area entries compare
        /// new[0]/old[0] and new[1]/old[1], then string.Empty against old[2] under
        /// "S.emissions_per_area[2]". Both lists of each pair must be non-null.
        /// </summary>
        public static void GetChangedPropertySummary(List<PDRPChangedProperty> modelList, Summary newValue, Summary oldValue, string parameterName)
        {
            ChangeHistoryCommon.GetChangedProperty(modelList, newValue.soil_organic_carbon, oldValue.soil_organic_carbon, parameterName + ".soil_organic_carbon");
            ChangeHistoryCommon.GetChangedProperty(modelList, newValue.machinery_fuel_usage, oldValue.machinery_fuel_usage, parameterName + ".machinery_fuel_usage");
            if (newValue.emissions_per_area.Count >= oldValue.emissions_per_area.Count)
            {
                int i = 0;
                foreach (var emissions_per_area in newValue.emissions_per_area)
                {
                    string string2 = i < oldValue.emissions_per_area.Count ? oldValue.emissions_per_area[i] : string.Empty;
                    ChangeHistoryCommon.GetChangedProperty(modelList, emissions_per_area, string2, $"{parameterName}.emissions_per_area[{i}]");
                    i++;
                }
            }
            else
            {
                int i = 0;
                foreach (var emissions_per_area in oldValue.emissions_per_area)
                {
                    string string2 = i < newValue.emissions_per_area.Count ? newValue.emissions_per_area[i] : string.Empty;
                    // In this branch the loop item is the old value, so string2 is passed first to
                    // keep the new-then-old argument order.
                    ChangeHistoryCommon.GetChangedProperty(modelList, string2, emissions_per_area, $"{parameterName}.emissions_per_area[{i}]");
                    i++;
                }
            }
            if (newValue.emissions_per_product.Count >= oldValue.emissions_per_product.Count)
            {
                int i = 0;
                // The loop variable keeps the name emissions_per_area but holds entries of
                // emissions_per_product.
                foreach (var emissions_per_area in newValue.emissions_per_product)
                {
                    string string2 = i < oldValue.emissions_per_product.Count ? oldValue.emissions_per_product[i] : string.Empty;
                    ChangeHistoryCommon.GetChangedProperty(modelList, emissions_per_area, string2, $"{parameterName}.emissions_per_product[{i}]");
                    i++;
                }
            }
            else
            {
                int i = 0;
                foreach (var emissions_per_area in oldValue.emissions_per_product)
                {
                    string string2 = i < newValue.emissions_per_product.Count ? newValue.emissions_per_product[i] : string.Empty;
                    ChangeHistoryCommon.GetChangedProperty(modelList, string2, emissions_per_area, $"{parameterName}.emissions_per_product[{i}]");
                    i++;
                }
            }
        }
        /// <summary>
        /// Pairs total-emission entries by position under "F.total_emissions[i]" and pads the
        /// shorter side with a new TotalEmission(); two empty lists lead to no calls.
        /// </summary>
        public static void GetChangedPropertyTotalEmission(List<PDRPChangedProperty> model, List<TotalEmission> newTotalEmissions, List<TotalEmission> oldTotalEmissions, string formName)
        {
            if (newTotalEmissions.Count >= oldTotalEmissions.Count)
            {
                int i = 0;
                foreach (TotalEmission newTotalEmission in newTotalEmissions)
                {
                    TotalEmission oldTotalEmission = i < oldTotalEmissions.Count ? oldTotalEmissions[i] : new TotalEmission();
                    TotalEmissionChangedProperty(model, newTotalEmission, oldTotalEmission, $"{formName}.total_emissions[{i}]");
                    i++;
                }
            }
            else if (newTotalEmissions.Count < oldTotalEmissions.Count)
            {
                int i = 0;
                foreach (TotalEmission oldTotalEmission in oldTotalEmissions)
                {
                    TotalEmission newTotalEmission = i < newTotalEmissions.Count ? newTotalEmissions[i] : new TotalEmission();
                    TotalEmissionChangedProperty(model, newTotalEmission, oldTotalEmission, $"{formName}.total_emissions[{i}]");
                    i++;
                }
            }
        }
        /// <summary>
        /// Compares the total, per-area and per-product CO2e figures of one pair as doubles.
        /// </summary>
        private static void TotalEmissionChangedProperty(List<PDRPChangedProperty> model, TotalEmission newTotalEmission, TotalEmission oldTotalEmission, string formName)
        {
            ChangeHistoryCommon.GetChangedPropertyForDouble(model, newTotalEmission.total_CO2e, oldTotalEmission.total_CO2e, formName + ".total_CO2e");
            ChangeHistoryCommon.GetChangedPropertyForDouble(model, newTotalEmission.total_CO2e_per_area, oldTotalEmission.total_CO2e_per_area, formName + ".total_CO2e_per_area");
            ChangeHistoryCommon.GetChangedPropertyForDouble(model, newTotalEmission.total_CO2e_per_product, oldTotalEmission.total_CO2e_per_product, formName + ".total_CO2e_per_product");
        }
    }
}

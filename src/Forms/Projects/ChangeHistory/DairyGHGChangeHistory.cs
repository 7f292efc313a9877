/*
 * Collects PDRPChangedProperty entries for dairy GHG records in the same way as the crop version.
 * Records are paired by position, and each pair is walked through its input data, results and
 * fields, with every helper handed one shared list and a dotted path. Lists inside a record (feed
 * components, emissions per FPCM, total emissions and per-gas disaggregation values) are aligned
 * by one rule: loop over the longer list and pad the shorter side with a new empty object or
 * string.Empty. Value-level and shared-section work is delegated to ChangeHistoryCommon and
 * GHGChangeHistoryCommon; the methods here choose the pairing and build the path names.
 */
using Zaldetor.Model.CFT.Dairys;
using Zaldetor.Model.CFT.Misc;
using Zaldetor.Model.Projects.PDRP;

namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.ChangeHistory
{
    public class DairyGHGChangeHistory
    {
        /// <summary>
        /// Entry point. It creates the shared list, pairs records by index under form.dairyGhg[i]
        /// and returns what was collected. An exception anywhere below ends the walk early, and the
        /// entries added before it stay in the returned list.
        /// </summary>
        public static List<PDRPChangedProperty> GetChangedPropertyDairyGhg(string formName, List<DairyGhg> newModel, List<DairyGhg> oldModel)
        {
            var changedList = new List<PDRPChangedProperty>();
            try
            {
                // Equal counts take this branch. With 2 new records and 4 old, the else branch
                // runs instead, and indices 2 and 3 compare new DairyGhg() against the old
                // records.
                if (newModel.Count >= oldModel.Count)
                {
                    var index = 0;
                    foreach (var newValue in newModel)
                    {
                        var oldValue = index < oldModel.Count ? oldModel[index] : new DairyGhg();
                        GetChangedPropertyDairy(changedList, $"{formName}.dairyGhg[{index}]", newValue, oldValue);
                        index++;
                    }
                }
                else
                {
                    var index = 0;
                    foreach (var oldValue in oldModel)
                    {
                        var newValue = index < newModel.Count ? newModel[index] : new DairyGhg();
                        GetChangedPropertyDairy(changedList, $"{formName}.dairyGhg[{index}]", newValue, oldValue);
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
        /// Walks one record pair: data under .dairyData, results under .dairyResult, then fields
        /// under the record path itself. Unlike the crop record, no flag is compared at this level.
        /// </summary>
        public static void GetChangedPropertyDairy(List<PDRPChangedProperty> model, string formName, DairyGhg newModel, DairyGhg oldModel)
        {
            GetChangedPropertyDairyData(model, newModel.DairyData, oldModel.DairyData, $"{formName}.dairyData");
            GetChangedPropertyDairyResult(model, newModel.DairyResult, oldModel.DairyResult, $"{formName}.dairyResult");
            GHGChangeHistoryCommon.GetChangedPropertyGhgField(model, newModel.Fields, oldModel.Fields, formName ?? "");
        }
        /// <summary>
        /// General and milk production, which have their own methods in this class, get a named
        /// segment appended here. The shared sections and feed components receive the bare
        /// dairyData path.
        /// </summary>
        public static void GetChangedPropertyDairyData(List<PDRPChangedProperty> modelList, DairyData newValue, DairyData oldValue, string parameterName)
        {
            // A null parameterName becomes an empty path for the ?? calls, while the two + calls
            // would produce paths starting with a dot, because string concatenation treats null as
            // empty.
            GHGChangeHistoryCommon.GetChangedPropertyFarm(modelList, newValue.farm, oldValue.farm, parameterName ?? "");
            GetChangedPropertyGeneral(modelList, newValue.general, oldValue.general, parameterName + ".general");
            GetChangedPropertyMilkProduction(modelList, newValue.milk_production, oldValue.milk_production, parameterName + ".milk_production");
            GHGChangeHistoryCommon.GetChangedPropertyHerdSection(modelList, newValue.herd_sections, oldValue.herd_sections, parameterName ?? "");
            GHGChangeHistoryCommon.GetChangedPropertyGrazing(modelList, newValue.grazing, oldValue.grazing, parameterName ?? "");
            GHGChangeHistoryCommon.GetChangedPropertyFertiliser(modelList, newValue.fertilisers, oldValue.fertilisers, parameterName ?? "");
            // Feed components are aligned inside GetChangedPropertyFeedComponent, giving paths
            // such as form.dairyGhg[0].dairyData.feed_components[1].
            GetChangedPropertyFeedComponent(modelList, newValue.feed_components, oldValue.feed_components, parameterName ?? "");
            GHGChangeHistoryCommon.GetChangedPropertyManure(modelList, newValue.manure, oldValue.manure, parameterName ?? "");
            GHGChangeHistoryCommon.GetChangedPropertyBedding(modelList, newValue.bedding, oldValue.bedding, parameterName ?? "");
            GHGChangeHistoryCommon.GetChangedPropertyDirectEnergy(modelList, newValue.direct_energy, oldValue.direct_energy, parameterName ?? "");
            GHGChangeHistoryCommon.GetChangedPropertyTransport(modelList, newValue.transport, oldValue.transport, parameterName ?? "");
        }
        /// <summary>
        /// Compares three general settings, each under its own segment: feed approach through the
        /// plain helper, fertilisation approach through the integer helper, and grazing area
        /// through the GHG common helper.
        /// </summary>
        public static void GetChangedPropertyGeneral(List<PDRPChangedProperty> modelList, General newValue, General oldValue, string parameterName)
        {
            ChangeHistoryCommon.GetChangedProperty(modelList, newValue.feed_approach, oldValue.feed_approach, parameterName + ".feed_approach");
            ChangeHistoryCommon.GetChangedPropertyForInt(modelList, newValue.fertilisation_approach, oldValue.fertilisation_approach, parameterName + ".fertilisation_approach");
            GHGChangeHistoryCommon.GetChangedPropertyCommon(modelList, newValue.grazing_area, oldValue.grazing_area, parameterName + ".grazing_area");
        }
        /// <summary>
        /// Picks a helper by field kind: the integer helper for reporting_year, date_month and
        /// protein_measure; the double helper for fat and protein content; the GHG common helper
        /// for product_dry; and the plain helper for variety, date_time and name.
        /// </summary>
        public static void GetChangedPropertyMilkProduction(List<PDRPChangedProperty> modelList, MilkProduction newValue, MilkProduction oldValue, string parameterName)
        {
            ChangeHistoryCommon.GetChangedProperty(modelList, newValue.variety, oldValue.variety, parameterName + ".variety");
            ChangeHistoryCommon.GetChangedPropertyForInt(modelList, newValue.reporting_year, oldValue.reporting_year, parameterName + ".reporting_year");
            ChangeHistoryCommon.GetChangedProperty(modelList, newValue.date_time, oldValue.date_time, parameterName + ".date_time");
            ChangeHistoryCommon.GetChangedPropertyForInt(modelList, newValue.date_month, oldValue.date_month, parameterName + ".date_month");
            ChangeHistoryCommon.GetChangedProperty(modelList, newValue.name, oldValue.name, parameterName + ".name");
            ChangeHistoryCommon.GetChangedPropertyForDouble(modelList, newValue.fat_content, oldValue.fat_content, parameterName + ".fat_content");
            ChangeHistoryCommon.GetChangedPropertyForDouble(modelList, newValue.protein_content, oldValue.protein_content, parameterName + ".protein_content");
            ChangeHistoryCommon.GetChangedPropertyForInt(modelList, newValue.protein_measure, oldValue.protein_measure, parameterName + ".protein_measure");
            GHGChangeHistoryCommon.GetChangedPropertyCommon(modelList, newValue.product_dry, oldValue.product_dry, parameterName + ".product_dry");
        }
        /// <summary>
        /// Aligns two feed component lists by index. When the new list is at least as long, missing
        /// old entries become new FeedComponent(); otherwise the old list drives the loop and
        /// missing new entries are padded. Neither list is null-checked, so a null list throws.
        /// Paths take the form formName.feed_components[i].
        /// </summary>
        public static void GetChangedPropertyFeedComponent(List<PDRPChangedProperty> model, List<FeedComponent> newFeedComponents, List<FeedComponent> oldFeedComponentds, string formName)
        {
            if (newFeedComponents.Count >= oldFeedComponentds.Count)
            {
                var index = 0;
                foreach (var newFeedComponent in newFeedComponents)
                {
                    // With 3 new and 2 old components, index 2 compares the third new component
                    // against an empty FeedComponent.
                    var oldFeedComponent = index < oldFeedComponentds.Count ? oldFeedComponentds[index] : new FeedComponent();
                    FeedComponentChangedProperty(model, newFeedComponent, oldFeedComponent, $"{formName}.feed_components[{index}]");
                    index++;
                }
            }
            else if (newFeedComponents.Count < oldFeedComponentds.Count)
            {
                var index = 0;
                foreach (var oldFeedComponent in oldFeedComponentds)
                {
                    var newFeedComponent = index < newFeedComponents.Count ? newFeedComponents[index] : new FeedComponent();
                    FeedComponentChangedProperty(model, newFeedComponent, oldFeedComponent, $"{formName}.feed_components[{index}]");
                    index++;
                }
            }
        }
        /// <summary>
        /// Compares one feed component pair field by field: herd section, item and region through
        /// the plain helper, and certified through the bool helper.
        /// </summary>
        public static void FeedComponentChangedProperty(List<PDRPChangedProperty> modelList, FeedComponent newFeedComponent, FeedComponent oldFeedComponent, string parameterName)
        {
            ChangeHistoryCommon.GetChangedProperty(modelList, newFeedComponent.herd_section, oldFeedComponent.herd_section, parameterName + ".herd_section");
            ChangeHistoryCommon.GetChangedProperty(modelList, newFeedComponent.item, oldFeedComponent.item, parameterName + ".item");
            ChangeHistoryCommon.GetChangedProperty(modelList, newFeedComponent.region, oldFeedComponent.region, parameterName + ".region");
            ChangeHistoryCommon.GetChangedPropertyForBool(modelList, newFeedComponent.certified, oldFeedComponent.certified, parameterName + ".certified");
            // Both percentages are cast to double so the double helper can take them.
            ChangeHistoryCommon.GetChangedPropertyForDouble(modelList, (double)newFeedComponent.percentage, (double)oldFeedComponent.percentage, parameterName + ".percentage");
            GHGChangeHistoryCommon.GetChangedPropertyCommon(modelList, newFeedComponent.dry_matter, oldFeedComponent.dry_matter, parameterName + ".dry_matter");
        }
        /// <summary>
        /// Results follow the same split as the crop version. Farm and summary get segments, while
        /// total emissions receive the bare dairyResult path and add their own total_emissions[i]
        /// segment further down.
        /// </summary>
        public static void GetChangedPropertyDairyResult(List<PDRPChangedProperty> modelList, DairyResult newValue, DairyResult oldValue, string parameterName)
        {
            GHGResultChangeHistoryCommon.GetChangedPropertyFarmResult(modelList, newValue.farm, oldValue.farm, parameterName + ".farm");
            GetChangedPropertyDairySummary(modelList, newValue.summary, oldValue.summary, parameterName + ".summary");
            GetChangedPropertyDairyTotalEmission(modelList, newValue.total_emissions, oldValue.total_emissions, parameterName ?? "");
        }
        /// <summary>
        /// Aligns the emissions_per_fpcm string lists by index, padding the shorter side with
        /// string.Empty. Example: new {a, b} against old {a} gives two calls, index 0 with a and a,
        /// and index 1 with b and an empty string, under summary.emissions_per_fpcm[0] and
        /// summary.emissions_per_fpcm[1].
        /// </summary>
        public static void GetChangedPropertyDairySummary(List<PDRPChangedProperty> modelList, DairySummary newValue, DairySummary oldValue, string parameterName)
        {
            if (newValue.emissions_per_fpcm.Count >= oldValue.emissions_per_fpcm.Count)
            {
                var index = 0;
                foreach (var value in newValue.emissions_per_fpcm)
                {
                    var oldValue2 = index < oldValue.emissions_per_fpcm.Count ? oldValue.emissions_per_fpcm[index] : string.Empty;
                    ChangeHistoryCommon.GetChangedProperty(modelList, value, oldValue2, $"{parameterName}.emissions_per_fpcm[{index}]");
                    index++;
                }
            }
            else
            {
                var index = 0;
                foreach (var oldValue3 in oldValue.emissions_per_fpcm)
                {
                    // Here the new list is shorter, so each removed position is passed as
                    // string.Empty against its old value.
                    var value = index < newValue.emissions_per_fpcm.Count ? newValue.emissions_per_fpcm[index] : string.Empty;
                    ChangeHistoryCommon.GetChangedProperty(modelList, value, oldValue3, $"{parameterName}.emissions_per_fpcm[{index}]");
                    index++;
                }
            }
        }
        /// <summary>
        /// Aligns lists of disaggregation totals by index, padding with new DisaggregationTotal(),
        /// and hands each pair on under formName.disaggregation_totals[i]. The caller supplies the
        /// path prefix.
        /// </summary>
        public static void GetChangedPropertyDisaggregationTotal(List<PDRPChangedProperty> model, List<DisaggregationTotal> newTotalEmissions, List<DisaggregationTotal> oldTotalEmissions, string formName)
        {
            if (newTotalEmissions.Count >= oldTotalEmissions.Count)
            {
                var index = 0;
                foreach (var newTotalEmission in newTotalEmissions)
                {
                    var oldTotalEmission = index < oldTotalEmissions.Count ? oldTotalEmissions[index] : new DisaggregationTotal();
                    DisaggregationTotalChangedProperty(model, newTotalEmission, oldTotalEmission, $"{formName}.disaggregation_totals[{index}]");
                    index++;
                }
            }
            else if (newTotalEmissions.Count < oldTotalEmissions.Count)
            {
                var index = 0;
                foreach (var oldTotalEmission in oldTotalEmissions)
                {
                    var newTotalEmission = index < newTotalEmissions.Count ? newTotalEmissions[index] : new DisaggregationTotal();
                    DisaggregationTotalChangedProperty(model, newTotalEmission, oldTotalEmission, $"{formName}.disaggregation_totals[{index}]");
                    index++;
                }
            }
        }
        /// <summary>
        /// Splits a total into its three gases, each under its own .CO2, .N2O or .CH4 segment. None
        /// of the gas objects is null-checked.
        /// </summary>
        private static void DisaggregationTotalChangedProperty(List<PDRPChangedProperty> model, DisaggregationTotal newTotalEmission, DisaggregationTotal oldTotalEmission, string formName)
        {
            DisaggregationCO2ChangedProperty(model, newTotalEmission.CO2, oldTotalEmission.CO2, formName + ".CO2");
            DisaggregationN2OChangedProperty(model, newTotalEmission.N2O, oldTotalEmission.N2O, formName + ".N2O");
            DisaggregationCH4ChangedProperty(model, newTotalEmission.CH4, oldTotalEmission.CH4, formName + ".CH4");
        }
        /// <summary>
        /// Aligns total emission lists by index, padding with new DairyTotalEmission(). Example: at
        /// path form.dairyGhg[0].dairyResult, one new total and no old totals give a single pair at
        /// form.dairyGhg[0].dairyResult.total_emissions[0], compared against an empty object.
        /// </summary>
        public static void GetChangedPropertyDairyTotalEmission(List<PDRPChangedProperty> model, List<DairyTotalEmission> newTotalEmissions, List<DairyTotalEmission> oldTotalEmissions, string formName)
        {
            if (newTotalEmissions.Count >= oldTotalEmissions.Count)
            {
                var index = 0;
                foreach (var newTotalEmission in newTotalEmissions)
                {
                    var oldTotalEmission = index < oldTotalEmissions.Count ? oldTotalEmissions[index] : new DairyTotalEmission();
                    DairyTotalEmissionChangedProperty(model, newTotalEmission, oldTotalEmission, $"{formName}.total_emissions[{index}]");
                    index++;
                }
            }
            else if (newTotalEmissions.Count < oldTotalEmissions.Count)
            {
                var index = 0;
                foreach (var oldTotalEmission in oldTotalEmissions)
                {
                    var newTotalEmission = index < newTotalEmissions.Count ? newTotalEmissions[index] : new DairyTotalEmission();
                    DairyTotalEmissionChangedProperty(model, newTotalEmission, oldTotalEmission, $"{formName}.total_emissions[{index}]");
                    index++;
                }
            }
        }
        /// <summary>
        /// Compares six values of one total emission pair, all through the plain helper, each under
        /// a segment named after its field.
        /// </summary>
        private static void DairyTotalEmissionChangedProperty(List<PDRPChangedProperty> model, DairyTotalEmission newTotalEmission, DairyTotalEmission oldTotalEmission, string formName)
        {
            ChangeHistoryCommon.GetChangedProperty(model, newTotalEmission.total_CO2e, oldTotalEmission.total_CO2e, $"{formName}.total_CO2e");
            ChangeHistoryCommon.GetChangedProperty(model, newTotalEmission.total_CO2e_per_fpcm, oldTotalEmission.total_CO2e_per_fpcm, $"{formName}.total_CO2e_per_fpcm");
            ChangeHistoryCommon.GetChangedProperty(model, newTotalEmission.name, oldTotalEmission.name, $"{formName}.name");
            ChangeHistoryCommon.GetChangedProperty(model, newTotalEmission.CO2, oldTotalEmission.CO2, $"{formName}.CO2");
            ChangeHistoryCommon.GetChangedProperty(model, newTotalEmission.N2O, oldTotalEmission.N2O, $"{formName}.N2O");
            ChangeHistoryCommon.GetChangedProperty(model, newTotalEmission.CH4, oldTotalEmission.CH4, $"{formName}.CH4");
        }
        /// <summary>
        /// Walks two separate string lists for CO2: the gas tonnes and the CO2e tonnes. Each is
        /// aligned on its own by index with string.Empty padding, so the two lists may differ in
        /// length without affecting each other's pairing.
        /// </summary>
        private static void DisaggregationCO2ChangedProperty(List<PDRPChangedProperty> model, DisaggregationCO2 newModel, DisaggregationCO2 oldModel, string formName)
        {
            if (newModel.metric_tonnes_CO2.Count >= oldModel.metric_tonnes_CO2.Count)
            {
                var index = 0;
                foreach (var value in newModel.metric_tonnes_CO2)
                {
                    var oldValue2 = index < oldModel.metric_tonnes_CO2.Count ? oldModel.metric_tonnes_CO2[index] : string.Empty;
                    ChangeHistoryCommon.GetChangedProperty(model, value, oldValue2, $"{formName}.metric_tonnes_CO2[{index}]");
                    index++;
                }
            }
            else
            {
                var index = 0;
                foreach (var oldValue3 in oldModel.metric_tonnes_CO2)
                {
                    var value = index < newModel.metric_tonnes_CO2.Count ? newModel.metric_tonnes_CO2[index] : string.Empty;
                    ChangeHistoryCommon.GetChangedProperty(model, value, oldValue3, $"{formName}.metric_tonnes_CO2[{index}]");
                    index++;
                }
            }
            // This second walk chooses its branch from the CO2e list lengths alone, independent of
            // how the first walk went.
            if (newModel.metric_tonnes_CO2e.Count >= oldModel.metric_tonnes_CO2e.Count)
            {
                var index = 0;
                foreach (var value in newModel.metric_tonnes_CO2e)
                {
                    var oldValue2 = index < oldModel.metric_tonnes_CO2e.Count ? oldModel.metric_tonnes_CO2e[index] : string.Empty;
                    ChangeHistoryCommon.GetChangedProperty(model, value, oldValue2, $"{formName}.metric_tonnes_CO2e[{index}]");
                    index++;
                }
            }
            else
            {
                var index = 0;
                foreach (var oldValue3 in oldModel.metric_tonnes_CO2e)
                {
                    var value = index < newModel.metric_tonnes_CO2e.Count ? newModel.metric_tonnes_CO2e[index] : string.Empty;
                    ChangeHistoryCommon.GetChangedProperty(model, value, oldValue3, $"{formName}.metric_tonnes_CO2e[{index}]");
                    index++;
                }
            }
        }
        /// <summary>
        /// Follows the same two-walk pattern as the CO2 method, with the N2O tonnes list in place
        /// of the CO2 one. Paths end in metric_tonnes_N2O[i] or metric_tonnes_CO2e[i].
        /// </summary>
        private static void DisaggregationN2OChangedProperty(List<PDRPChangedProperty> model, DisaggregationN2O newModel, DisaggregationN2O oldModel, string formName)
        {
            if (newModel.metric_tonnes_N2O.Count >= oldModel.metric_tonnes_N2O.Count)
            {
                var index = 0;
                foreach (var value in newModel.metric_tonnes_N2O)
                {
                    var oldValue2 = index < oldModel.metric_tonnes_N2O.Count ? oldModel.metric_tonnes_N2O[index] : string.Empty;
                    ChangeHistoryCommon.GetChangedProperty(model, value, oldValue2, $"{formName}.metric_tonnes_N2O[{index}]");
                    index++;
                }
            }
            else
            {
                var index = 0;
                foreach (var oldValue3 in oldModel.metric_tonnes_N2O)
                {
                    var value = index < newModel.metric_tonnes_N2O.Count ? newModel.metric_tonnes_N2O[index] : string.Empty;
                    ChangeHistoryCommon.GetChangedProperty(model, value, oldValue3, $"{formName}.metric_tonnes_N2O[{index}]");
                    index++;
                }
            }
            // The CO2e walk is aligned separately, so an N2O list of 3 and a CO2e list of 1 yield
            // indices 0 to 2 and index 0 respectively.
            if (newModel.metric_tonnes_CO2e.Count >= oldModel.metric_tonnes_CO2e.Count)
            {
                var index = 0;
                foreach (var value in newModel.metric_tonnes_CO2e)
                {
                    var oldValue2 = index < oldModel.metric_tonnes_CO2e.Count ? oldModel.metric_tonnes_CO2e[index] : string.Empty;
                    ChangeHistoryCommon.GetChangedProperty(model, value, oldValue2, $"{formName}.metric_tonnes_CO2e[{index}]");
                    index++;
                }
            }
            else
            {
                var index = 0;
                foreach (var oldValue3 in oldModel.metric_tonnes_CO2e)
                {
                    var value = index < newModel.metric_tonnes_CO2e.Count ? newModel.metric_tonnes_CO2e[index] : string.Empty;
                    ChangeHistoryCommon.GetChangedProperty(model, value, oldValue3, $"{formName}.metric_tonnes_CO2e[{index}]");
                    index++;
                }
            }
        }
        /// <summary>
        /// Follows the same two-walk pattern for CH4, using the CH4 tonnes list and then its own
        /// CO2e list, each padded with string.Empty on the shorter side.
        /// </summary>
        private static void DisaggregationCH4ChangedProperty(List<PDRPChangedProperty> model, DisaggregationCH4 newModel, DisaggregationCH4 oldModel, string formName)
        {
            if (newModel.metric_tonnes_CH4.Count >= oldModel.metric_tonnes_CH4.Count)
            {
                var index = 0;
                foreach (var value in newModel.metric_tonnes_CH4)
                {
                    var oldValue2 = index < oldModel.metric_tonnes_CH4.Count ? oldModel.metric_tonnes_CH4[index] : string.Empty;
                    ChangeHistoryCommon.GetChangedProperty(model, value, oldValue2, $"{formName}.metric_tonnes_CH4[{index}]");
                    index++;
                }
            }
            else
            {
                var index = 0;
                foreach (var oldValue3 in oldModel.metric_tonnes_CH4)
                {
                    var value = index < newModel.metric_tonnes_CH4.Count ? newModel.metric_tonnes_CH4[index] : string.Empty;
                    ChangeHistoryCommon.GetChangedProperty(model, value, oldValue3, $"{formName}.metric_tonnes_CH4[{index}]");
                    index++;
                }
            }
            if (newModel.metric_tonnes_CO2e.Count >= oldModel.metric_tonnes_CO2e.Count)
            {
                var index = 0;
                foreach (var value in newModel.metric_tonnes_CO2e)
                {
                    var oldValue2 = index < oldModel.metric_tonnes_CO2e.Count ? oldModel.metric_tonnes_CO2e[index] : string.Empty;
                    ChangeHistoryCommon.GetChangedProperty(model, value, oldValue2, $"{formName}.metric_tonnes_CO2e[{index}]");
                    index++;
                }
            }
            else
            {
                var index = 0;
                foreach (var oldValue3 in oldModel.metric_tonnes_CO2e)
                {
                    var value = index < newModel.metric_tonnes_CO2e.Count ? newModel.metric_tonnes_CO2e[index] : string.Empty;
                    ChangeHistoryCommon.GetChangedProperty(model, value, oldValue3, $"{formName}.metric_tonnes_CO2e[{index}]");
                    index++;
                }
            }
        }
    }
}

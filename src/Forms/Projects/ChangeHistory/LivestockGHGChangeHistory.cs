/*
 * Builds a flat list of PDRPChangedProperty entries that describe how a new list of
 * OtherLivestockGhg records differs from an old one. Each entry is keyed by a dotted path such as
 * form.otherLivestockGhg[0].otherLivestockData.general.name. GetChangedPropertyLivestockGhg is the
 * entry point: it pairs records by position and descends through the data, result and field
 * sections. Every method below appends to the one list it is handed instead of returning its own.
 * Lists at each level are paired by index, the longer list drives the loop, and a default instance
 * or string.Empty stands in for the side that has run out. Leaf comparisons go to
 * ChangeHistoryCommon and the GHG common helpers, which receive the same shared list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zaldetor.Model.CFT.Misc;
using Zaldetor.Model.CFT.OtherLivestock;
using Grazing = Zaldetor.Model.CFT.OtherLivestock.Grazing;
using Zaldetor.Model.Projects.PDRP;

namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.ChangeHistory
{
	/// <summary>
	/// Holds no state: every member is static and touches only the arguments it is given, so the
	/// order of entries in the result depends only on the order of the calls below.
	/// </summary>
	public class LivestockGHGChangeHistory
    {
        /// <summary>
        /// Returns the change list for the whole livestock form, and formName becomes the root of
        /// every path. Unlike the nested methods, this one owns the list it returns and keeps
        /// exceptions raised anywhere in the comparison tree from reaching its caller.
        /// </summary>
        public static List<PDRPChangedProperty> GetChangedPropertyLivestockGhg(string formName, List<OtherLivestockGhg> newModel ,List<OtherLivestockGhg> oldModel)
        {

            // The one accumulator passed down through every nested call; entries are appended in
            // the order the sections are visited.
            List<PDRPChangedProperty> list = new List<PDRPChangedProperty>();

            // Any exception below is swallowed by the empty catch, including a
            // NullReferenceException when either list is null and .Count is read. The list is then
            // returned holding whatever entries were appended before the throw.
            try
            {

                // Equal lengths also take this branch, so each pair is visited exactly once.
                // Example: 3 new and 2 old records compare new[0] with old[0] and new[1] with
                // old[1], then new[2] with a newly constructed OtherLivestockGhg.
                if (newModel.Count >= oldModel.Count)
                {

                    // The position serves both as the list index, cast to int for the indexer, and
                    // as the [index] segment of the path, so the paths for new and old data line
                    // up.
                    long index = 0;
                    foreach(var newValue in newModel)
                    {

                        var oldValue = index < oldModel.Count ? oldModel[(int)index] : new OtherLivestockGhg();
                        GetChangedPropertyOtherLivestock(list, $"{formName}.otherLivestockGhg[{index}]", newValue, oldValue);
                        index++;
                    }

                }
                else
                {


                    // The old list is longer, so it drives the loop and removed records are still
                    // visited. Example: 1 new and 3 old records compare new[0] with old[0], then a
                    // default OtherLivestockGhg with old[1] and with old[2].
                    long index = 0;
                    foreach (var otherLivestockGhg in oldModel)
                    {

                        var newotherLivestockGhg = index < newModel.Count ? newModel[(int)index] : new OtherLivestockGhg();
                        // Arguments stay in new-then-old order even though the old item drives
                        // this loop, so entries from both branches have the same direction.
                        GetChangedPropertyOtherLivestock(list, $"{formName}.otherLivestockGhg[{index}]", newotherLivestockGhg, otherLivestockGhg);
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
        /// Compares one record section by section into the caller's list; formName is the record's
        /// indexed path. Data and result get their own path segments, while the field list is
        /// compared under the record path itself.
        /// </summary>
        public static void GetChangedPropertyOtherLivestock(List<PDRPChangedProperty> model, string formName, OtherLivestockGhg newModel, OtherLivestockGhg oldModel)
        {
            GetChangedPropertyOtherLivestockData(model, newModel.OtherLivestockData, oldModel.OtherLivestockData, formName + ".otherLivestockData");
            GetChangedPropertyOtherLivestockResult(model, newModel.OtherLivestockResult, oldModel.OtherLivestockResult, formName + ".otherLivestockResult");
            // The ?? "" guard only matters here, where formName is passed alone. In the
            // concatenations above, a null formName already yields ".otherLivestockData" or
            // ".otherLivestockResult".
            GHGChangeHistoryCommon.GetChangedPropertyGhgField(model, newModel.Fields, oldModel.Fields, formName ?? "");
        }

        /// <summary>
        /// Only general gets a segment appended here. The other helpers receive the data prefix
        /// unchanged, and the list helpers in this file add their own segment, such as
        /// .herd_sections[i]. The call order determines the order of entries in the list.
        /// </summary>
        public static void GetChangedPropertyOtherLivestockData(List<PDRPChangedProperty> modelList, OtherLivestockData newValue,
                                 OtherLivestockData oldValue, string parameterName)
        {

            GHGChangeHistoryCommon.GetChangedPropertyFarm(modelList, newValue.farm, oldValue.farm, parameterName ?? "");
            GetChangedPropertyGeneral(modelList, newValue.general, oldValue.general, parameterName + ".general");
            GetChangedPropertyHerdSection(modelList, newValue.herd_sections, oldValue.herd_sections, parameterName ?? "");
            GetChangedPropertyGrazing(modelList, newValue.grazing, oldValue.grazing, parameterName ?? "");
            GetChangedPropertyFeedComponent(modelList, newValue.feed_components, oldValue.feed_components, parameterName ?? "");
            GHGChangeHistoryCommon.GetChangedPropertyManure(modelList, newValue.manure, oldValue.manure, parameterName ?? "");
            GHGChangeHistoryCommon.GetChangedPropertyDirectEnergy(modelList, newValue.direct_energy, oldValue.direct_energy, parameterName ?? "");
            GHGChangeHistoryCommon.GetChangedPropertyTransport(modelList, newValue.transport, oldValue.transport, parameterName ?? "");


        }

        /// <summary>
        /// Compares the five properties of the general section. It uses ChangeHistoryCommon's
        /// ForInt helper for the type id and reporting year, ForBool for has_co_products, the
        /// generic overload for name, and the GHG helper for product_dry.
        /// </summary>
        public static void GetChangedPropertyGeneral(List<PDRPChangedProperty> modelList, General newValue,
                         General oldValue, string parameterName)
        {

            ChangeHistoryCommon.GetChangedPropertyForInt(modelList, newValue.livestock_type_id, oldValue.livestock_type_id, parameterName + ".livestock_type_id");
            ChangeHistoryCommon.GetChangedPropertyForInt(modelList, newValue.reporting_year, oldValue.reporting_year, parameterName + ".reporting_year");
            ChangeHistoryCommon.GetChangedProperty(modelList, newValue.name, oldValue.name, parameterName + ".name");
            ChangeHistoryCommon.GetChangedPropertyForBool(modelList, newValue.has_co_products, oldValue.has_co_products, parameterName + ".has_co_products");
            GHGChangeHistoryCommon.GetChangedPropertyCommon(modelList, newValue.product_dry, oldValue.product_dry, parameterName + ".product_dry");

        }


        /// <summary>
        /// Pairs herd sections by position under prefix.herd_sections[i], using the same
        /// longer-list-drives rule as the top-level method and a default HerdSections for the
        /// missing side. There is no catch here, so an exception propagates to the caller; when
        /// reached from GetChangedPropertyLivestockGhg, that caller's catch takes it.
        /// </summary>
        public static void GetChangedPropertyHerdSection(List<PDRPChangedProperty> model, List<HerdSections> newHerdSections, List<HerdSections> oldHerdSectionds, string formName)
        {
            if (newHerdSections.Count >= oldHerdSectionds.Count)
            {
                int index = 0;
                foreach (var newValue in newHerdSections)
                {
                    var oldValue = index < oldHerdSectionds.Count ? oldHerdSectionds[(int)index] : new HerdSections();
                    HerdSectionChangedProperty(model, newValue, oldValue, $"{formName}.herd_sections[{index}]");
                    ++index;
                }
            }
            else if (newHerdSections.Count < oldHerdSectionds.Count)
            {
                int index = 0;
                foreach (HerdSections herdSection in oldHerdSectionds)
                {
                    // Example: 2 new and 4 old sections compare the two pairs, then default
                    // HerdSections objects with old[2] and old[3].
                    HerdSections newHerdSection = index < newHerdSections.Count ? newHerdSections[index] : new HerdSections();
                    HerdSectionChangedProperty(model, newHerdSection, herdSection, $"{formName}.herd_sections[{index}]");
                    ++index;
                }
            }

        }

        /// <summary>
        /// Compares one herd section's four properties: phase with the generic overload, animals
        /// with the double helper, and the two measured quantities with the GHG helper.
        /// </summary>
        public static void HerdSectionChangedProperty(List<PDRPChangedProperty> modelList, HerdSections newHerdSection,
                         HerdSections oldHerdSection, string parameterName)
        {
            ChangeHistoryCommon.GetChangedProperty(modelList, newHerdSection.phase, oldHerdSection.phase, parameterName + ".phase");
            ChangeHistoryCommon.GetChangedPropertyForDouble(modelList, newHerdSection.animals, oldHerdSection.animals, parameterName + ".animals");
            GHGChangeHistoryCommon.GetChangedPropertyCommon(modelList, newHerdSection.length_of_phase, oldHerdSection.length_of_phase, parameterName + ".length_of_phase");
            GHGChangeHistoryCommon.GetChangedPropertyCommon(modelList, newHerdSection.dry_matter_intake, oldHerdSection.dry_matter_intake, parameterName + ".dry_matter_intake");
        }

        /// <summary>
        /// Uses the same positional pairing as the herd sections, writing paths under
        /// prefix.grazing[i] and using a default Grazing for the shorter side.
        /// </summary>
        public static void GetChangedPropertyGrazing(List<PDRPChangedProperty> model, List<Grazing> newGrazings, List<Grazing> oldGrazingds, string formName)
        {
            if (newGrazings.Count >= oldGrazingds.Count)
            {
                int index = 0;
                foreach (var newValue in newGrazings)
                {
                    var oldValue = index < oldGrazingds.Count ? oldGrazingds[(int)index] : new Grazing();
                    GrazingChangedProperty(model, newValue, oldValue, $"{formName}.grazing[{index}]");
                    ++index;
                }
            }
            else if (newGrazings.Count < oldGrazingds.Count)
            {
                int index = 0;
                foreach (Grazing grazing in oldGrazingds)
                {
                    Grazing newGrazing = index < newGrazings.Count ? newGrazings[(int)index] : new Grazing();
                    GrazingChangedProperty(model, newGrazing, grazing, $"{formName}.grazing[{index}]");
                    ++index;
                }
            }

        }

        /// <summary>
        /// Compares one grazing entry's five properties with the helper named for each type;
        /// percentage here goes through the double helper.
        /// </summary>
        public static void GrazingChangedProperty(List<PDRPChangedProperty> modelList, Grazing newGrazing,
                  Grazing oldGrazing, string parameterName)
        {
            ChangeHistoryCommon.GetChangedProperty(modelList, newGrazing.herd_section, oldGrazing.herd_section, parameterName + ".herd_section");
            ChangeHistoryCommon.GetChangedPropertyForInt(modelList, newGrazing.type, oldGrazing.type, parameterName + ".type");
            ChangeHistoryCommon.GetChangedPropertyForDouble(modelList, newGrazing.quality, oldGrazing.quality, parameterName + ".quality");
            ChangeHistoryCommon.GetChangedPropertyForBool(modelList, newGrazing.has_grazing, oldGrazing.has_grazing, parameterName + ".has_grazing");
            ChangeHistoryCommon.GetChangedPropertyForDouble(modelList, newGrazing.percentage, oldGrazing.percentage, parameterName + ".percentage");
        }


        /// <summary>
        /// Uses the same positional pairing for feed components under prefix.feed_components[i],
        /// with a default FeedComponents for the shorter side.
        /// </summary>
        public static void GetChangedPropertyFeedComponent(List<PDRPChangedProperty> model, List<FeedComponents> newFeedComponents, List<FeedComponents> oldFeedComponentds, string formName)
        {
            if (newFeedComponents.Count >= oldFeedComponentds.Count)
            {
                int index = 0;
                foreach (var newValue in newFeedComponents)
                {
                    var oldValue = index < oldFeedComponentds.Count ? oldFeedComponentds[(int)index] : new FeedComponents();
                    FeedComponentChangedProperty(model, newValue, oldValue, $"{formName}.feed_components[{index}]");
                    ++index;
                }
            }
            else if (newFeedComponents.Count < oldFeedComponentds.Count)
            {
                int index = 0;
                foreach (FeedComponents feedComponent in oldFeedComponentds)
                {
                    FeedComponents newFeedComponent = index < newFeedComponents.Count ? newFeedComponents[index] : new FeedComponents();
                    FeedComponentChangedProperty(model, newFeedComponent, feedComponent, $"{formName}.feed_components[{index}]");
                    ++index;
                }
            }

        }

        /// <summary>
        /// Compares herd_section and simple_crop_product_id with the generic overload and
        /// percentage with the int helper, whereas the grazing percentage above uses the double
        /// helper.
        /// </summary>
        public static void FeedComponentChangedProperty(List<PDRPChangedProperty> modelList, FeedComponents newFeedComponent,
                  FeedComponents oldFeedComponent, string parameterName)
        {
            ChangeHistoryCommon.GetChangedProperty(modelList, newFeedComponent.herd_section, oldFeedComponent.herd_section, parameterName + ".herd_section");
            ChangeHistoryCommon.GetChangedProperty(modelList, newFeedComponent.simple_crop_product_id, oldFeedComponent.simple_crop_product_id, parameterName + ".simple_crop_product_id");
            ChangeHistoryCommon.GetChangedPropertyForInt(modelList, newFeedComponent.percentage, oldFeedComponent.percentage, parameterName + ".percentage");
        }

        /// <summary>
        /// Compares the result section: first the farm result through the shared GHG result helper
        /// under .farm, then this file's own summary comparison under .summary.
        /// </summary>
        public static void GetChangedPropertyOtherLivestockResult(List<PDRPChangedProperty> modelList, OtherLivestockResult newValue,
                                    OtherLivestockResult oldValue, string parameterName)
        {
            GHGResultChangeHistoryCommon.GetChangedPropertyFarmResult(modelList, newValue.farm, oldValue.farm, parameterName + ".farm");
            GetChangedPropertySummary(modelList, newValue.summary, oldValue.summary, parameterName + ".summary");
        }

        /// <summary>
        /// Compares the summary's two emission lists item by item. Each list is paired
        /// independently, so the two lists' lengths need not match each other.
        /// </summary>
        private static void GetChangedPropertySummary(List<PDRPChangedProperty> modelList, OtherLivestockSummary newValue,
                                    OtherLivestockSummary oldValue, string parameterName)
        {

            // Example: new ["a","b","c"] and old ["a"] compare index 0 as a pair and indices 1 and
            // 2 against string.Empty, under paths .emissions_per_product[0] to [2].
            if (newValue.emissions_per_product.Count >= oldValue.emissions_per_product.Count)
            {
                int index = 0;
                foreach (var item in newValue.emissions_per_product)
                {
                    var oldItem = (index < oldValue.emissions_per_product.Count) ? oldValue.emissions_per_product[index] : string.Empty;
                    ChangeHistoryCommon.GetChangedProperty(modelList, item, oldItem, parameterName + $".emissions_per_product[{index}]");
                    index++;
                }
            }
            else
            {
                // The old list is longer: missing new items become string.Empty, and the new value
                // is still passed first.
                int index = 0;
                foreach (var item in oldValue.emissions_per_product)
                {
                    var newItem = (index < newValue.emissions_per_product.Count) ? newValue.emissions_per_product[index] : string.Empty;
                    ChangeHistoryCommon.GetChangedProperty(modelList, newItem, item, parameterName + $".emissions_per_product[{index}]");
                    index++;
                }

            }

            // Same scheme for emissions_total, restarted with its own index.
            if (newValue.emissions_total.Count >= oldValue.emissions_total.Count)
            {
                int index = 0;
                foreach (var item in newValue.emissions_total)
                {
                    var oldItem = (index < oldValue.emissions_total.Count) ? oldValue.emissions_total[index] : string.Empty;
                    ChangeHistoryCommon.GetChangedProperty(modelList, item, oldItem, parameterName + $".emissions_total[{index}]");
                    index++;
                }
            }
            else
            {
                int index = 0;
                foreach (var item in oldValue.emissions_total)
                {
                    var newItem = (index < newValue.emissions_total.Count) ? newValue.emissions_total[index] : string.Empty;
                    ChangeHistoryCommon.GetChangedProperty(modelList, newItem, item, parameterName + $".emissions_total[{index}]");
                    index++;
                }

            }
        }

        /// <summary>
        /// Pairs total emission rows by position under prefix.total_emissions[i], with a default
        /// OtherLivestockTotalEmission for the shorter side. Like the other list helpers, it
        /// appends into the caller's list and has no catch.
        /// </summary>
        public static void GetChangedPropertyOtherLivestockTotalEmission(List<PDRPChangedProperty> model, List<OtherLivestockTotalEmission> newOtherLivestockTotalEmission,
                                  List<OtherLivestockTotalEmission> oldOtherLivestockTotalEmission, string formName)
        {
            if (newOtherLivestockTotalEmission.Count >= oldOtherLivestockTotalEmission.Count)
            {
                int index = 0;
                foreach (var newValue in newOtherLivestockTotalEmission)
                {
                    var oldValue = index < oldOtherLivestockTotalEmission.Count ? oldOtherLivestockTotalEmission[(int)index] : new OtherLivestockTotalEmission();
                    OtherLivestockTotalEmissionChangedProperty(model, newValue, oldValue, $"{formName}.total_emissions[{index}]");
                    ++index;
                }
            }
            else if (newOtherLivestockTotalEmission.Count < oldOtherLivestockTotalEmission.Count)
            {
                int index = 0;
                foreach (var emission in oldOtherLivestockTotalEmission)
                {
                    var newEmission = index < newOtherLivestockTotalEmission.Count ? newOtherLivestockTotalEmission[index] : new OtherLivestockTotalEmission();
                    OtherLivestockTotalEmissionChangedProperty(model, newEmission, emission, $"{formName}.total_emissions[{index}]");
                    ++index;
                }
            }
        }


        /// <summary>
        /// Compares the five fields of one total-emission row, all through the generic
        /// GetChangedProperty overload.
        /// </summary>
        private static void OtherLivestockTotalEmissionChangedProperty(List<PDRPChangedProperty> modelList, OtherLivestockTotalEmission newValue,
                                       OtherLivestockTotalEmission oldValue, string parameterName)
        {
            ChangeHistoryCommon.GetChangedProperty(modelList, newValue.total_CO2e, oldValue.total_CO2e, parameterName + ".total_CO2e");
            ChangeHistoryCommon.GetChangedProperty(modelList, newValue.name, oldValue.name, parameterName + ".name");
            ChangeHistoryCommon.GetChangedProperty(modelList, newValue.CO2, oldValue.CO2, parameterName + ".CO2");
            ChangeHistoryCommon.GetChangedProperty(modelList, newValue.N2O, oldValue.N2O, parameterName + ".N2O");
            ChangeHistoryCommon.GetChangedProperty(modelList, newValue.CH4, oldValue.CH4, parameterName + ".CH4");

        }


    }
} 

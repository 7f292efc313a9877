/*
 * Compares a new and an old list of BeefGhg records field by field and returns one
 * PDRPChangedProperty per difference, each tagged with a dotted path such as
 * "form.beefGhg[0].beefGhg.beefData.general.feed_approach". Every comparer receives the same
 * result list and appends to it, so control runs from the list-level entry point down through the
 * data, result and field sections to the typed leaf comparers in ChangeHistoryCommon. Lists at
 * every level are paired by index, and the longer list drives the loop. The shorter side is padded
 * with a default-constructed object, or with an empty string for string lists, so that appended or
 * removed entries appear as per-field additions or deletions.
 */
using Zaldetor.Model.Projects.PDRP;
using Zaldetor.Model.CFT.Beefs;

namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.ChangeHistory
{
    public class BeefGHGChangeHistory
    {
        /// <summary>
        /// Entry point: the result list is created here and threaded through every nested comparer,
        /// so entries appear in traversal order: entry by entry, and within each entry beef data
        /// first, then beef result, then the shared fields.
        /// </summary>
        public static List<PDRPChangedProperty> GetChangedPropertyBeefGhg(string formName, List<BeefGhg> newModel, List<BeefGhg> oldModel)
        {
            var returnList = new List<PDRPChangedProperty>();

            // Any exception raised while walking the models is caught and discarded, so a failure,
            // including a null list, yields only the changes collected before the failing call.
            try
            {
                // The longer list sets the iteration count. For example, with 3 new and 2 old
                // entries, indices 0 and 1 are compared pairwise and index 2 is compared against a
                // blank BeefGhg. With 1 new and 3 old, the else branch walks the old list instead.
                if (newModel.Count >= oldModel.Count)
                {
                    var i = 0;
                    foreach (var item in newModel)
                    {
                        // A default-constructed BeefGhg stands in for a missing old entry, so each
                        // field of the extra new entry is compared against that instance's default
                        // values.
                        var oldBeefs = i < oldModel.Count ? oldModel[i] : new BeefGhg();
                        // The index is embedded in the path here, and GetChangedPropertyBeef then
                        // appends its own ".beefGhg..." segments after it.
                        GetChangedPropertyBeef(returnList, $"{formName}.beefGhg[{i}]", item, oldBeefs);
                        i += 1;
                    }
                }
                else
                {
                    var j = 0;
                    foreach (var item in oldModel)
                    {
                        // Mirror of the branch above: a blank BeefGhg stands in for each new entry
                        // that no longer exists, so the old values are compared against defaults.
                        var newBeefs = j < newModel.Count ? newModel[j] : new BeefGhg();
                        GetChangedPropertyBeef(returnList, $"{formName}.beefGhg[{j}]", newBeefs, item);
                        j += 1;
                    }
                }
               
            }
            catch(Exception ex)
            { }

            return returnList;
        }

        /// <summary>
        /// Compares one pair of BeefGhg entries in three parts, each under its own path suffix
        /// beneath the indexed prefix: input data, calculated result, and the fields handled by
        /// GHGChangeHistoryCommon.
        /// </summary>
        public static void GetChangedPropertyBeef(List<PDRPChangedProperty> model, string formName, BeefGhg newModel, BeefGhg oldModel)
        {
            // For index 0 of form "f", the beef data paths start with
            // "f.beefGhg[0].beefGhg.beefData".
            GetChangedPropertyBeefData(model, newModel.BeefData, oldModel.BeefData, formName + ".beefGhg.beefData");
            GetChangedPropertyBeefResult(model, newModel.BeefResult, oldModel.BeefResult, formName + ".beefGhg.beefResult");
            GHGChangeHistoryCommon.GetChangedPropertyGhgField(model, newModel.Fields, oldModel.Fields, formName + ".beefGhg");
        }


        public static void GetChangedPropertyBeefData(List<PDRPChangedProperty> modelList, BeefData newValue, BeefData oldValue, string parameterName)
        {
            // Farm, herd sections, grazing, fertilisers, feed, manure, bedding, energy and
            // transport receive the section prefix without a suffix. General, beef_production and
            // herd_characteristics are suffixed here instead.
            GHGChangeHistoryCommon.GetChangedPropertyFarm(modelList, newValue.farm, oldValue.farm, parameterName ?? string.Empty);
            GetChangedPropertyGeneral(modelList, newValue.general, oldValue.general, parameterName + ".general");
            GetChangedPropertyBeefProduction(modelList, newValue.beef_production, oldValue.beef_production, parameterName + ".beef_production");
            GetChangedPropertyHerdCharacteristics(modelList, newValue.herd_characteristics, oldValue.herd_characteristics, parameterName + ".herd_characteristics");
            GHGChangeHistoryCommon.GetChangedPropertyHerdSection(modelList, newValue.herd_sections, oldValue.herd_sections, parameterName ?? string.Empty);
            GHGChangeHistoryCommon.GetChangedPropertyGrazing(modelList, newValue.grazing, oldValue.grazing, parameterName ?? string.Empty);
            GHGChangeHistoryCommon.GetChangedPropertyFertiliser(modelList, newValue.fertilisers, oldValue.fertilisers, parameterName ?? string.Empty);
            // Feed components and additives are list sections, matched by index like the top-level
            // entries.
            GetChangedPropertyFeedComponent(modelList, newValue.feed_components, oldValue.feed_components, parameterName ?? string.Empty);
            GetChangedPropertyFeedAdditive(modelList, newValue.feed_additives, oldValue.feed_additives, parameterName ?? string.Empty);
            GHGChangeHistoryCommon.GetChangedPropertyManure(modelList, newValue.manure, oldValue.manure, parameterName ?? string.Empty);
            GHGChangeHistoryCommon.GetChangedPropertyBedding(modelList, newValue.bedding, oldValue.bedding, parameterName ?? string.Empty);
            GHGChangeHistoryCommon.GetChangedPropertyDirectEnergy(modelList, newValue.direct_energy, oldValue.direct_energy, parameterName ?? string.Empty);
            GHGChangeHistoryCommon.GetChangedPropertyTransport(modelList, newValue.transport, oldValue.transport, parameterName ?? string.Empty);
        }

        public static void GetChangedPropertyGeneral(List<PDRPChangedProperty> modelList, General newValue, General oldValue, string parameterName)
        {
            // feed_approach goes through the string comparer, so a transition between empty and
            // non-empty is reported as added or deleted, and any other difference as edited.
            ChangeHistoryCommon.GetChangedProperty(modelList, newValue.feed_approach, oldValue.feed_approach, parameterName + ".feed_approach");
            GHGChangeHistoryCommon.GetChangedPropertyCommon(modelList, newValue.grazing_area, oldValue.grazing_area, parameterName + ".grazing_area");
        }

        public static void GetChangedPropertyBeefProduction(List<PDRPChangedProperty> modelList, BeefProduction newValue, BeefProduction oldValue, string parameterName)
        {
            // For int fields, zero counts as unset: 0 to 5 is reported as added and 5 to 0 as
            // deleted.
            ChangeHistoryCommon.GetChangedPropertyForInt(modelList, newValue.production_system, oldValue.production_system, parameterName + ".production_system");
            ChangeHistoryCommon.GetChangedPropertyForInt(modelList, newValue.reporting_year, oldValue.reporting_year, parameterName + ".reporting_year");
            ChangeHistoryCommon.GetChangedProperty(modelList, newValue.date_start_time, oldValue.date_start_time, parameterName + ".date_start_time");
            ChangeHistoryCommon.GetChangedPropertyForInt(modelList, newValue.date_start_month, oldValue.date_start_month, parameterName + ".date_start_month");
            ChangeHistoryCommon.GetChangedProperty(modelList, newValue.date_end_time, oldValue.date_end_time, parameterName + ".date_end_time");
            ChangeHistoryCommon.GetChangedPropertyForDouble(modelList, newValue.date_end_month, oldValue.date_end_month, parameterName + ".date_end_month");
            ChangeHistoryCommon.GetChangedPropertyForDouble(modelList, newValue.date_end_year, oldValue.date_end_year, parameterName + ".date_end_year");
            ChangeHistoryCommon.GetChangedProperty(modelList, newValue.name, oldValue.name, parameterName + ".name");
            ChangeHistoryCommon.GetChangedPropertyForBool(modelList, newValue.is_organic, oldValue.is_organic, parameterName + ".is_organic");
            GHGChangeHistoryCommon.GetChangedPropertyCommon(modelList, newValue.product_dry, oldValue.product_dry, parameterName + ".product_dry");
        }

        public static void GetChangedPropertyHerdCharacteristics(List<PDRPChangedProperty> modelList, HerdCharacteristics newValue, HerdCharacteristics oldValue, string parameterName)
        {
            // Every herd characteristic is a nullable double. When both sides are null, nothing is
            // recorded.
            ChangeHistoryCommon.GetChangedPropertyForDouble(modelList, newValue.age_first_calving, oldValue.age_first_calving, parameterName + ".age_first_calving");
            ChangeHistoryCommon.GetChangedPropertyForDouble(modelList, newValue.calving_interval, oldValue.calving_interval, parameterName + ".calving_interval");
            ChangeHistoryCommon.GetChangedPropertyForDouble(modelList, newValue.calving_rate, oldValue.calving_rate, parameterName + ".calving_rate");
            ChangeHistoryCommon.GetChangedPropertyForDouble(modelList, newValue.replacement_rate, oldValue.replacement_rate, parameterName + ".replacement_rate");
            ChangeHistoryCommon.GetChangedPropertyForDouble(modelList, newValue.time_to_slaughter, oldValue.time_to_slaughter, parameterName + ".time_to_slaughter");
        }

        /// <summary>
        /// Same index pairing as the top-level method: the longer list drives the loop, and a new
        /// FeedComponent pads the shorter side. Paths take the form "prefix.feed_components[i]".
        /// </summary>
        public static void GetChangedPropertyFeedComponent(List<PDRPChangedProperty> model, List<FeedComponent> newFeedComponents, List<FeedComponent> oldFeedComponentds, string formName)
        {
            if (newFeedComponents.Count >= oldFeedComponentds.Count)
            {
                var i = 0;
                foreach (var item in newFeedComponents)
                {
                    // For a new component with no old counterpart, the default instance supplies
                    // the old values, so its filled fields come out as added.
                    var oldFeedComponent = i < oldFeedComponentds.Count ? oldFeedComponentds[i] : new FeedComponent();
                    FeedComponentChangedProperty(model, item, oldFeedComponent, $"{formName}.feed_components[{i}]");
                    i += 1;
                }
            }
            else if (newFeedComponents.Count < oldFeedComponentds.Count)
            {
                var j = 0;
                foreach (var item in oldFeedComponentds)
                {
                    var newFeedComponent = j < newFeedComponents.Count ? newFeedComponents[j] : new FeedComponent();
                    FeedComponentChangedProperty(model, newFeedComponent, item, $"{formName}.feed_components[{j}]");
                    j += 1;
                }
            }
        }

        /// <summary>
        /// Mixes string, bool and GHGChangeHistoryCommon comparisons per field. Each appended path
        /// is the indexed component path plus the field name, e.g.
        /// "prefix.feed_components[2].region".
        /// </summary>
        public static void FeedComponentChangedProperty(List<PDRPChangedProperty> modelList, FeedComponent newFeedComponent, FeedComponent oldFeedComponent, string parameterName)
        {
            ChangeHistoryCommon.GetChangedProperty(modelList, newFeedComponent.herd_section, oldFeedComponent.herd_section, parameterName + ".herd_section");
            ChangeHistoryCommon.GetChangedProperty(modelList, newFeedComponent.item, oldFeedComponent.item, parameterName + ".item");
            ChangeHistoryCommon.GetChangedProperty(modelList, newFeedComponent.percentage, oldFeedComponent.percentage, parameterName + ".percentage");
            GHGChangeHistoryCommon.GetChangedPropertyCommon(modelList, newFeedComponent.dry_matter, oldFeedComponent.dry_matter, parameterName + ".dry_matter");
            ChangeHistoryCommon.GetChangedPropertyForBool(modelList, newFeedComponent.certified, oldFeedComponent.certified, parameterName + ".certified");
            ChangeHistoryCommon.GetChangedProperty(modelList, newFeedComponent.item_customised, oldFeedComponent.item_customised, parameterName + ".item_customised");
            ChangeHistoryCommon.GetChangedProperty(modelList, newFeedComponent.region, oldFeedComponent.region, parameterName + ".region");
            GHGChangeHistoryCommon.GetChangedPropertyCommon(modelList, newFeedComponent.custom_dry_matter_content, oldFeedComponent.custom_dry_matter_content, parameterName + ".custom_dry_matter_content");
            GHGChangeHistoryCommon.GetChangedPropertyCommon(modelList, newFeedComponent.custom_de_cattle, oldFeedComponent.custom_de_cattle, parameterName + ".custom_de_cattle");
            GHGChangeHistoryCommon.GetChangedPropertyCommon(modelList, newFeedComponent.custom_protein_content, oldFeedComponent.custom_protein_content, parameterName + ".custom_protein_content");
        }

        public static void GetChangedPropertyFeedAdditive(List<PDRPChangedProperty> model, List<Zaldetor.Model.CFT.Misc.FeedAdditive> newFeedAdditives, List<Zaldetor.Model.CFT.Misc.FeedAdditive> oldFeedAdditiveds, string formName)
        {
            // Index-aligned pairing again, padding with a new FeedAdditive from the Misc model
            // namespace. Paths take the form "prefix.feed_additives[i]".
            if (newFeedAdditives.Count >= oldFeedAdditiveds.Count)
            {
                var i = 0;
                foreach (var item in newFeedAdditives)
                {
                    var oldFeedAdditive = i < oldFeedAdditiveds.Count ? oldFeedAdditiveds[i] : new Zaldetor.Model.CFT.Misc.FeedAdditive();
                    FeedAdditiveChangedProperty(model, item, oldFeedAdditive, $"{formName}.feed_additives[{i}]");
                    i += 1;
                }
            }
            else if (newFeedAdditives.Count < oldFeedAdditiveds.Count)
            {
                var j = 0;
                foreach (var item in oldFeedAdditiveds)
                {
                    var newFeedAdditive = j < newFeedAdditives.Count ? newFeedAdditives[j] : new Zaldetor.Model.CFT.Misc.FeedAdditive();
                    FeedAdditiveChangedProperty(model, newFeedAdditive, item, $"{formName}.feed_additives[{j}]");
                    j += 1;
                }
            }
        }

        public static void FeedAdditiveChangedProperty(List<PDRPChangedProperty> modelList, Zaldetor.Model.CFT.Misc.FeedAdditive newFeedAdditive, Zaldetor.Model.CFT.Misc.FeedAdditive oldFeedAdditive, string parameterName)
        {
            // herd_section, type and dose_unit are compared as strings; dose, days and
            // herd_section_percentage are compared as nullable doubles.
            ChangeHistoryCommon.GetChangedProperty(modelList, newFeedAdditive.herd_section, oldFeedAdditive.herd_section, parameterName + ".herd_section");
            ChangeHistoryCommon.GetChangedProperty(modelList, newFeedAdditive.type, oldFeedAdditive.type, parameterName + ".type");
            ChangeHistoryCommon.GetChangedProperty(modelList, newFeedAdditive.dose_unit, oldFeedAdditive.dose_unit, parameterName + ".dose_unit");
            ChangeHistoryCommon.GetChangedPropertyForDouble(modelList, newFeedAdditive.dose, oldFeedAdditive.dose, parameterName + ".dose");
            ChangeHistoryCommon.GetChangedPropertyForDouble(modelList, newFeedAdditive.days, oldFeedAdditive.days, parameterName + ".days");
            ChangeHistoryCommon.GetChangedPropertyForDouble(modelList, newFeedAdditive.herd_section_percentage, oldFeedAdditive.herd_section_percentage, parameterName + ".herd_section_percentage");
        }

        /// <summary>
        /// Covers the calculated outputs: farm result under ".farm", the summary under ".summary",
        /// and total emissions under the unsuffixed result prefix.
        /// </summary>
        public static void GetChangedPropertyBeefResult(List<PDRPChangedProperty> modelList, BeefResult newValue, BeefResult oldValue, string parameterName)
        {
            GHGResultChangeHistoryCommon.GetChangedPropertyFarmResult(modelList, newValue.farm, oldValue.farm, parameterName + ".farm");
            GetChangedPropertyBeefSummary(modelList, newValue.summary, oldValue.summary, parameterName + ".summary");
            // With the bare prefix, emission paths read like
            // "f.beefGhg[0].beefGhg.beefResult.total_emissions[1].CO2".
            GetChangedPropertyBeefTotalEmission(modelList, newValue.total_emissions, oldValue.total_emissions, parameterName ?? string.Empty);
        }

        public static void GetChangedPropertyBeefSummary(List<PDRPChangedProperty> modelList, BeefSummary newValue, BeefSummary oldValue, string parameterName)
        {
            // emissions_total is a list of strings, so the padding value is string.Empty rather
            // than a new object.
            if (newValue.emissions_total.Count >= oldValue.emissions_total.Count)
            {
                var i = 0;
                foreach (var item in newValue.emissions_total)
                {
                    // Example: new ["a","b"] and old ["a"]: index 0 matches and records nothing,
                    // while index 1 compares "b" with "" and records "added".
                    var oldEmissionTotal = i < oldValue.emissions_total.Count ? oldValue.emissions_total[i] : string.Empty;
                    ChangeHistoryCommon.GetChangedProperty(modelList, item, oldEmissionTotal, $"{parameterName}.emissions_total[{i}]");
                    i += 1;
                }
            }
            else
            {
                var j = 0;
                foreach (var item in oldValue.emissions_total)
                {
                    var newEmissionTotal = j < newValue.emissions_total.Count ? newValue.emissions_total[j] : string.Empty;
                    ChangeHistoryCommon.GetChangedProperty(modelList, newEmissionTotal, item, $"{parameterName}.emissions_total[{j}]");
                    j += 1;
                }
            }
        }

        public static void GetChangedPropertyBeefTotalEmission(List<PDRPChangedProperty> model, List<BeefTotalEmission> newBeefTotalEmission, List<BeefTotalEmission> oldBeefTotalEmission, string formName)
        {
            // Index-aligned pairing of total emission rows, padding the shorter side with a new
            // BeefTotalEmission.
            if (newBeefTotalEmission.Count >= oldBeefTotalEmission.Count)
            {
                var i = 0;
                foreach (var item in newBeefTotalEmission)
                {
                    var oldTotalEmission = i < oldBeefTotalEmission.Count ? oldBeefTotalEmission[i] : new BeefTotalEmission();
                    BeefTotalEmissionChangedProperty(model, item, oldTotalEmission, $"{formName}.total_emissions[{i}]");
                    i += 1;
                }
            }
            else if (newBeefTotalEmission.Count < oldBeefTotalEmission.Count)
            {
                var j = 0;
                foreach (var item in oldBeefTotalEmission)
                {
                    var newTotalEmission = j < newBeefTotalEmission.Count ? newBeefTotalEmission[j] : new BeefTotalEmission();
                    BeefTotalEmissionChangedProperty(model, newTotalEmission, item, $"{formName}.total_emissions[{j}]");
                    j += 1;
                }
            }
        }

        /// <summary>
        /// Every emission value is compared as a string, so differences are judged on the text, not
        /// as numbers.
        /// </summary>
        private static void BeefTotalEmissionChangedProperty(List<PDRPChangedProperty> modelList, BeefTotalEmission newValue, BeefTotalEmission oldValue, string parameterName)
        {
            ChangeHistoryCommon.GetChangedProperty(modelList, newValue.total_CO2e, oldValue.total_CO2e, parameterName + ".total_CO2e");
            ChangeHistoryCommon.GetChangedProperty(modelList, newValue.name, oldValue.name, parameterName + ".name");
            ChangeHistoryCommon.GetChangedProperty(modelList, newValue.CO2, oldValue.CO2, parameterName + ".CO2");
            ChangeHistoryCommon.GetChangedProperty(modelList, newValue.N2O, oldValue.N2O, parameterName + ".N2O");
            ChangeHistoryCommon.GetChangedProperty(modelList, newValue.CH4, oldValue.CH4, parameterName + ".CH4");
        }
    }
}

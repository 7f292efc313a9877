using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Zaldetor.Web.UI.Commons.Client.CFT.Result
{
    public static class GHGResultDataSimplification
    {
        /// <summary>
        /// Checks livestock type, reporting year, dry product unit, dry product value and the
        /// co-products flag in that order, returning false at the first difference. A null internal
        /// dry product unit skips the unit check, so it matches any external unit, but the value is
        /// still compared. internaldata is read before any null test, so callers must pass a
        /// non-null object.
        /// </summary>
        public static Boolean CompareLivestockGeneral(Zaldetor.Model.CFT.OtherLivestock.General externaldata, Zaldetor.Model.CFT.OtherLivestock.General internaldata)
        {
            if (internaldata.livestock_type_id.Equals(externaldata.livestock_type_id) == false)
            {
                return false;
            }
            if (internaldata.reporting_year.Equals(externaldata.reporting_year) == false)
            {
                return false;
            }
            // The internal field is the receiver of Equals, so the unit test is skipped only when
            // the internal side is null; an external null with a non-null internal unit is a
            // difference.
            if (internaldata != null && internaldata.product_dry.Unit != null && internaldata.product_dry.Unit.Equals(externaldata.product_dry.Unit) == false)
            {
                return false;
            }
            if (internaldata != null && internaldata.product_dry.Value.Equals(externaldata.product_dry.Value) == false)
            {
                return false;
            }
            if (internaldata != null && internaldata.has_co_products.Equals(externaldata.has_co_products) == false)
            {
                return false;
            }
            return true;

        }

        /// <summary>
        /// Pairs each internal herd section with an external one by phase, then compares animal
        /// count, phase length and dry matter intake, each as unit then value. For example, if
        /// internal phases are A and B and external phases are A and A, the counts agree but B
        /// finds no partner and the method returns false.
        /// </summary>
        public static Boolean CompareHerdSections(List<Zaldetor.Model.CFT.OtherLivestock.HerdSections> externaldata, List<Zaldetor.Model.CFT.OtherLivestock.HerdSections> internaldata)
        {
            // A count difference settles the result at once; equal counts alone do not prove a
            // one-to-one pairing, since several internal items may pick the same external one.
            if (externaldata.Count != internaldata.Count)
            {
                return false;
            }

            foreach (var herd in internaldata)
            {
                // FirstOrDefault takes the first external section with the same phase, so
                // duplicate phases on the external side are never reached.
                var match = externaldata.Where(h => h.phase == herd.phase).FirstOrDefault();
                if (match == null)
                {
                    return false;
                }
                if (herd.animals.Equals(match.animals) == false)
                {
                    return false;
                }
                // A null length_of_phase or a null unit on the internal side skips the unit check;
                // the value check below needs only a non-null length_of_phase.
                if (herd != null && herd.length_of_phase != null && herd.length_of_phase.Unit != null && herd.length_of_phase.Unit.Equals(match.length_of_phase.Unit) == false)
                {
                    return false;
                }
                if (herd != null && herd.length_of_phase != null && herd.length_of_phase.Value.Equals(match.length_of_phase.Value) == false)
                {
                    return false;
                }
                // Rewrites the internal unit "ton" to "tonne" when the external side says "tonne",
                // so that spelling pair passes the unit check that follows. The reverse pair,
                // internal "tonne" against external "ton", is still a mismatch. The rewrite stays
                // on the caller's object after the method returns, even when it returns false
                // later.
                if (herd != null && herd.dry_matter_intake != null && herd.dry_matter_intake.Unit == "ton" && match.dry_matter_intake.Unit == "tonne")
                {
                    herd.dry_matter_intake.Unit = "tonne";
                }
                if (herd != null && herd.dry_matter_intake != null && herd.dry_matter_intake.Unit != null && herd.dry_matter_intake.Unit.Equals(match.dry_matter_intake.Unit) == false)
                {
                    return false;
                }
                if (herd != null && herd.dry_matter_intake != null && herd.dry_matter_intake.Value.Equals(match.dry_matter_intake.Value) == false)
                {
                    return false;
                }
            }
            return true;

        }


        /// <summary>
        /// Pairs grazing entries by herd_section and requires type, quality, has_grazing and
        /// percentage to match exactly. There are no null guards here, so any reference-typed field
        /// among these must be non-null on the internal side.
        /// </summary>
        public static Boolean CompareGrazings(List<Zaldetor.Model.CFT.OtherLivestock.Grazing> externaldata, List<Zaldetor.Model.CFT.OtherLivestock.Grazing> internaldata)
        {
            if (externaldata.Count != internaldata.Count)
            {
                return false;
            }

            foreach (var herd in internaldata)
            {
                var match = externaldata.Where(h => h.herd_section == herd.herd_section).FirstOrDefault();
                if (match == null)
                {
                    return false;
                }
                if (herd.type.Equals(match.type) == false)
                {
                    return false;
                }
                if (herd.quality.Equals(match.quality) == false)
                {
                    return false;
                }
                if (herd.has_grazing.Equals(match.has_grazing) == false)
                {
                    return false;
                }
                if (herd.percentage.Equals(match.percentage) == false)
                {
                    return false;
                }

            }
            return true;

        }

        /// <summary>
        /// Pairs feed components by herd_section and compares the crop product id and the
        /// percentage. A null internal simple_crop_product_id skips that check, so it agrees with
        /// any external id.
        /// </summary>
        public static Boolean CompareFeedComponents(List<Zaldetor.Model.CFT.OtherLivestock.FeedComponents> externaldata, List<Zaldetor.Model.CFT.OtherLivestock.FeedComponents> internaldata)
        {
            if (externaldata.Count != internaldata.Count)
            {
                return false;
            }

            foreach (var herd in internaldata)
            {
                var match = externaldata.Where(h => h.herd_section == herd.herd_section).FirstOrDefault();
                if (match == null)
                {
                    return false;
                }
                if (herd != null && herd.simple_crop_product_id != null && herd.simple_crop_product_id.Equals(match.simple_crop_product_id) == false)
                {
                    return false;
                }
                if (herd != null && herd.percentage.Equals(match.percentage) == false)
                {
                    return false;
                }

            }
            return true;

        }


        /// <summary>
        /// Pairs manure entries by herd_section and compares type and allocation; a null internal
        /// type is not compared.
        /// </summary>
        public static Boolean CompareManures(List<Zaldetor.Model.CFT.Misc.Manure> externaldata, List<Zaldetor.Model.CFT.Misc.Manure> internaldata)
        {
            if (externaldata.Count != internaldata.Count)
            {
                return false;
            }

            foreach (var herd in internaldata)
            {
                var match = externaldata.Where(h => h.herd_section == herd.herd_section).FirstOrDefault();
                if (match == null)
                {
                    return false;
                }
                if (herd != null && herd.type != null && herd.type.Equals(match.type) == false)
                {
                    return false;
                }
                if (herd != null && herd.allocation.Equals(match.allocation) == false)
                {
                    return false;
                }
            }
            return true;

        }

        /// <summary>
        /// Pairs direct energy entries by category and compares source and usage, the latter as
        /// unit then value. When both lists hold two entries of one category, both internal entries
        /// are compared against the first external one of that category.
        /// </summary>
        public static Boolean CompareDirectEnergys(List<Zaldetor.Model.CFT.Misc.DirectEnergy> externaldata, List<Zaldetor.Model.CFT.Misc.DirectEnergy> internaldata)
        {
            if (externaldata.Count != internaldata.Count)
            {
                return false;
            }


            foreach (var herd in internaldata)
            {
                var match = externaldata.Where(h => h.category == herd.category).FirstOrDefault();
                if (match == null)
                {
                    return false;
                }
                if (herd != null && herd.source != null && herd.source.Equals(match.source) == false)
                {
                    return false;
                }
                if (herd != null && herd.usage != null && herd.usage.Unit != null && herd.usage.Unit.Equals(match.usage.Unit) == false)
                {
                    return false;
                }
                if (herd != null && herd.usage != null && herd.usage.Value.Equals(match.usage.Value) == false)
                {
                    return false;
                }
            }
            return true;

        }
        /// <summary>
        /// Pairs transport entries by mode and compares weight and distance, each as unit then
        /// value. A null internal weight or distance skips both of its checks.
        /// </summary>
        public static Boolean CompareTransports(List<Zaldetor.Model.CFT.Misc.Transport> externaldata, List<Zaldetor.Model.CFT.Misc.Transport> internaldata)
        {
            if (externaldata.Count != internaldata.Count)
            {
                return false;
            }

            foreach (var herd in internaldata)
            {
                var match = externaldata.Where(h => h.mode == herd.mode).FirstOrDefault();
                if (match == null)
                {
                    return false;
                }
                if (herd != null && herd.weight != null && herd.weight.Unit != null && herd.weight.Unit.Equals(match.weight.Unit) == false)
                {
                    return false;
                }
                if (herd != null && herd.weight != null && herd.weight.Value.Equals(match.weight.Value) == false)
                {
                    return false;
                }
                if (herd != null && herd.distance != null && herd.distance.Unit != null && herd.distance.Unit.Equals(match.distance.Unit) == false)
                {
                    return false;
                }
                if (herd != null && herd.distance != null && herd.distance.Value.Equals(match.distance.Value) == false)
                {
                    return false;
                }
            }
            return true;

        }


        /// <summary>
        /// Compares the two type fields first, then waste water production and oxygen demand as
        /// unit and value. A null internal measurement skips its pair of checks, and a null
        /// internal unit skips only the unit check.
        /// </summary>
        public static Boolean CompareWasteWater(Zaldetor.Model.CFT.Misc.WasteWater externaldata, Zaldetor.Model.CFT.Misc.WasteWater internaldata)
        {

            if (internaldata.oxygen_demand_type.Equals(externaldata.oxygen_demand_type) == false)
            {
                return false;
            }
            if (internaldata.water_treatment_type.Equals(externaldata.water_treatment_type) == false)
            {
                return false;
            }
            if (internaldata != null && internaldata.waste_water_production != null && internaldata.waste_water_production.Unit != null && internaldata.waste_water_production.Unit.Equals(externaldata.waste_water_production.Unit) == false)
            {
                return false;
            }
            if (internaldata != null && internaldata.waste_water_production != null && internaldata.waste_water_production.Value.Equals(externaldata.waste_water_production.Value) == false)
            {
                return false;
            }
            if (internaldata != null && internaldata.oxygen_demand != null && internaldata.oxygen_demand.Unit != null && internaldata.oxygen_demand.Unit.Equals(externaldata.oxygen_demand.Unit) == false)
            {
                return false;
            }
            if (internaldata != null && internaldata.oxygen_demand != null && internaldata.oxygen_demand.Value.Equals(externaldata.oxygen_demand.Value) == false)
            {
                return false;
            }

            return true;

        }

        #region Beef

        public static List<string> CompareBeefGeneral(BeefDataSimplificationModel.BeefGeneral externaldata, Zaldetor.Model.CFT.Beefs.General internaldata)
        {
            List<string> diffs = new List<string>();
            if (internaldata.feed_approach.Equals(externaldata.feed_approach) == false)
            {
                diffs.Add("general.feed_approach");
            }
            if (internaldata != null && internaldata.grazing_area != null && internaldata.grazing_area.Unit != null && internaldata.grazing_area.Unit.Equals(externaldata.grazing_area.Unit) == false)
            {
                diffs.Add("general.grazing_area.unit");
            }
            if (internaldata != null && internaldata.grazing_area != null && internaldata.grazing_area.Value.Equals(externaldata.grazing_area.Value.ToDouble()) == false)
            {
                diffs.Add("general.grazing_area.value");
            }
            return diffs;

        }

        /// <summary>
        /// Compares six production fields and adds one path for each difference. For example, a
        /// different production_system and is_organic yield ["beef_production.production_system",
        /// "beef_production.is_organic"]. The start and end times are skipped when null on the
        /// internal side, while the months and the organic flag are always compared.
        /// </summary>
        public static List<string> CompareBeefProduction(BeefDataSimplificationModel.BeefProductions externaldata, Zaldetor.Model.CFT.Beefs.BeefProduction internaldata)
        {
            List<string> diffs = new List<string>();
            if (internaldata.production_system.Equals(externaldata.production_system) == false)
            {
                diffs.Add("beef_production.production_system");
            }
            if (internaldata != null && internaldata.date_start_time != null && internaldata.date_start_time.Equals(externaldata.date_start_time) == false)
            {
                diffs.Add("beef_production.date_start_time");
            }
            if (internaldata != null && internaldata.date_start_month.Equals(externaldata.date_start_month) == false)
            {
                diffs.Add("beef_production.date_start_month");
            }
            if (internaldata != null && internaldata.date_end_time != null && internaldata.date_end_time.Equals(externaldata.date_end_time) == false)
            {
                diffs.Add("beef_production.date_end_time");
            }
            if (internaldata != null && internaldata.date_end_month.Equals(externaldata.date_end_month) == false)
            {
                diffs.Add("beef_production.date_end_month");
            }
            if (internaldata != null && internaldata.is_organic.Equals(externaldata.is_organic) == false)
            {
                diffs.Add("beef_production.is_organic");
            }
            return diffs;

        }
        /// <summary>
        /// Both lists use the same model type, so no strings are parsed here. A count difference
        /// returns the single entry "grazing.count not match". A missing herd_section partner
        /// appends "grazing[i] null" after any paths already found and stops, leaving later items
        /// unchecked.
        /// </summary>
        public static List<string> CompareBeefGrazings(List<Zaldetor.Model.CFT.Misc.Grazing> externaldata, List<Zaldetor.Model.CFT.Misc.Grazing> internaldata)
        {
            List<string> diffs = new List<string>();
            if (externaldata.Count != internaldata.Count)
            {
                diffs.Add("grazing.count not match");
                return diffs;
            }
            // index is the item's position in the internal list; the paired external item may sit
            // at another position.
            Int32 index = 0;
            foreach (var herd in internaldata)
            {
                var match = externaldata.Where(h => h.herd_section == herd.herd_section).FirstOrDefault();
                if (match == null)
                {
                    diffs.Add($"grazing[{index}] null");
                    return diffs;
                }
                // category, days, hours and quality have no null guard, so a null internal value
                // among them cannot be compared.
                if (herd.category.Equals(match.category) == false)
                {
                    diffs.Add($"grazing[{index}].category");
                }
                if (herd.days.Equals(match.days) == false)
                {
                    diffs.Add($"grazing[{index}].days");
                }
                if (herd.hours.Equals(match.hours) == false)
                {
                    diffs.Add($"grazing[{index}].hours");
                }
                if (herd.quality.Equals(match.quality) == false)
                {
                    diffs.Add($"grazing[{index}].quality");
                }
                index ++;
            }
            return diffs;

        }

        public static List<string> CompareBeefHerdSection(List<BeefDataSimplificationModel.BeefHerdSection > externaldata, List<Zaldetor.Model.CFT.Misc.HerdSection> internaldata)
        {
            List<string> diffs = new List<string>();
            if (externaldata.Count != internaldata.Count)
            {
                diffs.Add("herd_sections.count not match");
                return diffs;
            }
            Int32 index = 0;
            foreach (var herd in internaldata)
            {
                var match = externaldata.Where(h => h.phase == herd.phase).FirstOrDefault();
                if (match == null)
                {
                    diffs.Add($"herd_sections[{index}] null");
                    return diffs;
                }
                // Because pairing already used phase equality, this check only adds a path if the
                // phase values compare equal with == but not with Equals.
                if (herd != null && herd.phase != null && herd.phase.Equals(match.phase) == false)
                {
                    diffs.Add($"herd_sections[{index}].phase");
                }
                if (herd != null && herd.animals.Equals(match.animals) == false)
                {
                    diffs.Add($"herd_sections[{index}].animals");
                }
                if (herd != null && herd.sold_animals.Equals(match.sold_animals) == false)
                {
                    diffs.Add($"herd_sections[{index}].sold_animals");
                }
                if (herd != null && herd.purchased_animals.Equals(match.purchased_animals) == false)
                {
                    diffs.Add($"herd_sections[{index}].purchased_animals");
                }
                if (herd != null && herd.live_weight != null && herd.live_weight.Unit != null && herd.live_weight.Unit.Equals(match.live_weight.Unit) == false)
                {
                    diffs.Add($"herd_sections[{index}].live_weight.unit");
                }
                // The external live weight is a string, so "450" and "450.0" both parse to 450 and
                // agree with an internal 450.
                if (herd != null && herd.live_weight != null && herd.live_weight.Value.Equals(match.live_weight.Value.ToDouble()) == false)
                {
                    diffs.Add($"herd_sections[{index}].live_weight.value");
                }
                if (herd != null && herd.sold_weight != null && herd.sold_weight.Unit != null && herd.sold_weight.Unit.Equals(match.sold_weight.Unit) == false)
                {
                    diffs.Add($"herd_sections[{index}].sold_weight.unit");
                }
                if (herd != null && herd.sold_weight != null && herd.sold_weight.Value.Equals(match.sold_weight.Value.ToDouble()) == false)
                {
                    diffs.Add($"herd_sections[{index}].sold_weight.value");
                }
                if (herd != null && herd.purchased_weight != null && herd.purchased_weight.Unit != null && herd.purchased_weight.Unit.Equals(match.purchased_weight.Unit) == false)
                {
                    diffs.Add($"herd_sections[{index}].purchased_weight.unit");
                }
                if (herd != null && herd.purchased_weight != null && herd.purchased_weight.Value.Equals(match.purchased_weight.Value.ToDouble()) == false)
                {
                    diffs.Add($"herd_sections[{index}].purchased_weight.value");
                }
                index++;

            }
            return diffs;

        }

        /// <summary>
        /// Pairs fertilisers by type and compares production, rate measure, inhibition and
        /// application rate. The internal inhibition_id is compared against the external field
        /// named inhibition, and the path reports it as "inhibition".
        /// </summary>
        public static List<string> CompareBeefFertilisers(List<BeefDataSimplificationModel.BeefFertiliser> externaldata, List<Zaldetor.Model.CFT.Misc.Fertiliser> internaldata)
        {
            List<string> diffs = new List<string>();
            if (externaldata.Count != internaldata.Count)
            {
                diffs.Add("fertilisers.count not match");
                return diffs;
            }
            Int32 index = 0;
            foreach (var herd in internaldata)
            {
                var match = externaldata.Where(h => h.type == herd.type).FirstOrDefault();
                if (match == null)
                {
                    diffs.Add($"fertilisers[{index}] null");
                    return diffs;
                }
                // Null internal production or rate_measure skips its check, so it agrees with any
                // external value.
                if (herd != null && herd.production != null && herd.production.Equals(match.production) == false)
                {
                    diffs.Add($"fertilisers[{index}].production");
                }
                if (herd != null && herd.rate_measure != null && herd.rate_measure.Equals(match.rate_measure) == false)
                {
                    diffs.Add($"fertilisers[{index}].rate_measure");
                }
                if (herd != null && herd.inhibition_id.Equals(match.inhibition) == false)
                {
                    diffs.Add($"fertilisers[{index}].inhibition");
                }
                if (herd != null && herd.application_rate != null && herd.application_rate.Unit != null && herd.application_rate.Unit.Equals(match.application_rate.Unit) == false)
                {
                    diffs.Add($"fertilisers[{index}].application_rate.unit");
                }
                if (herd != null && herd.application_rate != null && herd.application_rate.Value.Equals(match.application_rate.Value.ToDouble()) == false)
                {
                    diffs.Add($"fertilisers[{index}].application_rate.value");
                }
                // Removing the paired entry lets two internal fertilisers of the same type pair
                // with two different external ones. For example, internal [urea, urea] against
                // external [urea A, urea B] pairs the first with A and the second with B. This
                // shrinks the caller's list, which afterwards holds only entries that were never
                // paired.
                externaldata.Remove(match);
                index++;
            }
            return diffs;

        }

        /// <summary>
        /// Pairs feed components by herd_section and compares the item, the custom composition
        /// fields for self-composed feeds, dry matter and day count. A missing partner is reported
        /// as "feed_components[i].herd_section" and ends the comparison.
        /// </summary>
        public static List<string> CompareBeefFeedComponent(List<BeefDataSimplificationModel.BeefFeedComponent> externaldata, List<Zaldetor.Model.CFT.Beefs.FeedComponent> internaldata)
        {
            List<string> diffs = new List<string>();
            if (externaldata.Count != internaldata.Count)
            {
                diffs.Add("feed_components.count do not match");
                return diffs;
            }
            int index = 0;
            foreach (var herd in internaldata)
            {
                var match = externaldata.Where(h => h.herd_section == herd.herd_section).FirstOrDefault();
                if (match == null)
                {
                    diffs.Add($"feed_components[{index}].herd_section");
                    return diffs;
                }
                if (herd != null && herd.item != null && herd.item.Equals(match.item) == false)
                {
                    diffs.Add($"feed_components[{index}].item");
                }
                // The six custom fields are compared only when the internal item is exactly this
                // string; the comparison is ordinal and case-sensitive. An item such as "Barley"
                // skips them even if the custom values differ.
                if (herd != null && herd.item != null && herd.item.Equals("Compose your own feed"))
                {
                    if (herd != null && herd.item_customised != null && herd.item_customised.Equals(match.item_customised) == false)
                    {
                        diffs.Add($"feed_components[{index}].item_customised");
                    }
                    if (herd != null && herd.custom_dry_matter_content != null && herd.custom_dry_matter_content.Unit != null && herd.custom_dry_matter_content.Unit.Equals(match.custom_dry_matter_content.Unit) == false)
                    {
                        diffs.Add($"feed_components[{index}].custom_dry_matter_content.unit");
                    }
                    // External custom values are strings, parsed with invariant culture before the
                    // exact comparison against the internal number.
                    if (herd != null && herd.custom_dry_matter_content != null && herd.custom_dry_matter_content.Value.Equals(match.custom_dry_matter_content.Value.ToDouble())  == false)
                    {
                        diffs.Add($"feed_components[{index}].custom_dry_matter_content.value");
                    }
                    if (herd != null && herd.custom_de_cattle != null && herd.custom_de_cattle.Unit != null && herd.custom_de_cattle.Unit.Equals(match.custom_de_cattle.Unit) == false)
                    {
                        diffs.Add($"feed_components[{index}].custom_de_cattle.unit");
                    }
                    if (herd != null && herd.custom_de_cattle != null && herd.custom_de_cattle.Value.Equals(match.custom_de_cattle.Value.ToDouble()) == false)
                    {
                        diffs.Add($"feed_components[{index}].custom_de_cattle.value");
                    }
                    if (herd != null && herd.custom_protein_content != null && herd.custom_protein_content.Unit != null && herd.custom_protein_content.Unit.Equals(match.custom_protein_content.Unit) == false)
                    {
                        diffs.Add($"feed_components[{index}].custom_protein_content.unit");
                    }
                    if (herd != null && herd.custom_protein_content != null && herd.custom_protein_content.Value.Equals(match.custom_protein_content.Value.ToDouble()) == false)
                    {
                        diffs.Add($"feed_components[{index}].custom_protein_content.value");
                    }
                }
                // Dry matter is compared for every item, custom or not, after the custom block.
                if (herd != null && herd.dry_matter != null && herd.dry_matter.Unit != null && herd.dry_matter.Unit.Equals(match.dry_matter.Unit) == false)
                {
                    diffs.Add($"feed_components[{index}].dry_matter.unit");
                }
                if (herd != null && herd.dry_matter != null && herd.dry_matter.Value.Equals(match.dry_matter.Value.ToDouble()) == false)
                {
                    diffs.Add($"feed_components[{index}].dry_matter.value");
                }
                if (herd != null && herd.number_of_days != Convert.ToInt32(match.number_of_days))
                {
                    diffs.Add($"feed_components[{index}].number_of_days");
                }
                index++;
            }
            return diffs;

        }

        public static List<string> CompareAverageBeefFeedComponent(List<BeefDataSimplificationModel.BeefFeedComponent> externaldata, List<Zaldetor.Model.CFT.Beefs.FeedComponent> internaldata)
        {
            List<string> diffs = new List<string>();
            if (externaldata.Count != internaldata.Count)
            {
                diffs.Add("feed_components.count do not match");
                return diffs;
            }
            int index = 0;
            foreach (var feed in internaldata)
            {
                var match = externaldata.Where(f => f.item == feed.item).FirstOrDefault();
                if (match == null)
                {
                    diffs.Add($"feed_components[{index}].item");
                    return diffs;
                }
                if (feed != null && feed.percentage != null && feed.percentage != null && feed.percentage.ToDouble().Equals(match.percentage.ToDouble()) == false)
                {
                    diffs.Add($"feed_components[{index}].percentage");
                }
                index++;
            }
            return diffs;

        }
        /// <summary>
        /// Pairs bedding entries by type and compares quantity unit and parsed quantity value; a
        /// null internal quantity skips both checks.
        /// </summary>
        public static List<string> CompareBeefBeddings(List<BeefDataSimplificationModel.BeefBedding> externaldata, List<Zaldetor.Model.CFT.Misc.Bedding> internaldata)
        {
            List<string> diffs = new List<string>();
            if (externaldata.Count != internaldata.Count)
            {
                diffs.Add("bedding.count not match");
                return diffs;
            }

            Int32 index = 0;
            foreach (var herd in internaldata)
            {
                var match = externaldata.Where(h => h.type == herd.type).FirstOrDefault();
                if (match == null)
                {
                    diffs.Add($"bedding[{index}] null");
                    return diffs;
                }
                if (herd != null && herd.quantity != null && herd.quantity.Unit != null && herd.quantity.Unit.Equals(match.quantity.Unit) == false)
                {
                    diffs.Add($"bedding[{index}].quantity.unit");
                }
                if (herd != null && herd.quantity != null && herd.quantity.Value.Equals(match.quantity.Value.ToDouble()) == false)
                {
                    diffs.Add($"bedding[{index}].quantity.value");
                }

                index++;
            }
            return diffs;

        }
        public static List<string> CompareBeefManures(List<BeefDataSimplificationModel.BeefManure> externaldata, List<Zaldetor.Model.CFT.Misc.Manure> internaldata)
        {
            List<string> diffs = new List<string>();
            if (externaldata.Count != internaldata.Count)
            {
                diffs.Add("manure.count not match");
                return diffs;
            }
            Int32 index = 0;
            foreach (var herd in internaldata)
            {
                var match = externaldata.Where(h => h.herd_section == herd.herd_section).FirstOrDefault();
                if (match == null)
                {
                    diffs.Add($"manure[{index}] null");
                    return diffs;
                }
                if (herd != null && herd.type != null && herd.type.Equals(match.type) == false)
                {
                    diffs.Add($"manure[{index}].type");
                }
                if (herd != null && herd.allocation.Equals(match.allocation.ToDouble()) == false)
                {
                    diffs.Add($"manure[{index}].allocation");
                }
               
                index++;
            }
            return diffs;
        }

        /// <summary>
        /// Pairs direct energy entries by source, whereas CompareDirectEnergys pairs by category.
        /// It then compares usage unit and parsed usage value.
        /// </summary>
        public static List<string> CompareBeefDirectEnergys(List<BeefDataSimplificationModel.BeefDirectEnergy> externaldata, List<Zaldetor.Model.CFT.Misc.DirectEnergy> internaldata)
        {
            List<string> diffs = new List<string>();
            if (externaldata.Count != internaldata.Count)
            {
                diffs.Add("direct_energy.count not match");
                return diffs;
            }
            Int32 index = 0;

            foreach (var herd in internaldata)
            {
                var match = externaldata.Where(h => h.source == herd.source).FirstOrDefault();
                if (match == null)
                {
                    diffs.Add($"direct_energy[{index}] null");
                    return diffs;
                }
                if (herd != null && herd.usage != null && herd.usage.Unit != null && herd.usage.Unit.Equals(match.usage.Unit) == false)
                {
                    diffs.Add($"direct_energy[{index}].usage.unit");
                }
                if (herd != null && herd.usage != null && herd.usage.Value.Equals(match.usage.Value.ToDouble()) == false)
                {
                    diffs.Add($"direct_energy[{index}].usage.value");
                }
                index++;
            }
            return diffs;
        }
        /// <summary>
        /// Pairs transports by mode and weight value together, then compares weight and distance
        /// units and values with != on null-conditional reads. An internal distance of null makes
        /// herd.distance?.Unit null, which is reported as a unit difference whenever the external
        /// unit is set, instead of being skipped as in the other methods.
        /// </summary>
        public static List<string> CompareBeefTransports(List<BeefDataSimplificationModel.BeefTransport> externaldata, List<Zaldetor.Model.CFT.Misc.Transport> internaldata)
        {
            List<string> diffs = new List<string>();
            if (externaldata.Count != internaldata.Count)
            {
                diffs.Add("transport.count not match");
                return diffs;
            }

            Int32 index = 0;

            foreach (var herd in internaldata)
            {
                // The key needs the parsed external weight to equal the internal weight. For
                // example, mode "truck" with internal weight 10 pairs with an external "truck" of
                // "10" but not one of "12". A null internal weight gives a null right side that
                // never equals a double, so that entry ends the comparison with "transport[i]
                // null".
                var match = externaldata.Where(h => h.mode == herd.mode && h.weight.Value.ToDouble() == herd.weight?.Value).FirstOrDefault();
                if (match == null)
                {
                    diffs.Add($"transport[{index}] null");
                    return diffs;
                }
                if (herd.weight?.Unit != match.weight.Unit)
                {
                    diffs.Add($"transport[{index}].weight.unit");
                }
                if (herd.weight?.Value != match.weight.Value.ToDouble())
                {
                    diffs.Add($"transport[{index}].weight.value");
                }
                if (herd.distance?.Unit != match.distance.Unit)
                {
                    diffs.Add($"transport[{index}].distance.unit");
                }
                if (herd.distance?.Value != match.distance.Value.ToDouble())
                {
                    diffs.Add($"transport[{index}].distance.value");
                }

       
                // Removes the paired external entry, as in CompareBeefFertilisers, so identical
                // internal transports pair with distinct external ones; the caller's list shrinks
                // accordingly.
                externaldata.Remove(match);
                index++;
            }
            return diffs;
        }

        #endregion

        public static Double ToDouble(this String input) {
            return Convert.ToDouble(input, CultureInfo.InvariantCulture);
 
        }
    }
}

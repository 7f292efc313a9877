/*
 * Records field-level differences between a new and an old copy of GHG form data by passing each
 * pair of values, with a dotted path, to the ChangeHistoryCommon helpers, which receive the
 * caller's PDRPChangedProperty list. Each data type has a comparer that goes through its fields:
 * plain fields go to GetChangedProperty, GetChangedPropertyForInt or GetChangedPropertyForDouble,
 * and measured quantities go to GetChangedPropertyCommon, which splits them into value and unit.
 * The list-level methods pair rows by index and put a newly built blank object on the shorter
 * side, so added and removed rows are still compared. Paths grow by concatenation, so nested calls
 * give names such as "x.fertilisers[2].application_rate.unit".
 */
using Zaldetor.Model.CFT.Misc;
using Zaldetor.Model.Projects.PDRP;
using Zaldetor.Model.Users;
using MediatR;
using System.ComponentModel.DataAnnotations;
using MudBlazor;

namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.ChangeHistory
{
    /// <summary>
    /// Every member is static and the class holds no state, so each call depends only on its
    /// arguments and writes only through the list passed in.
    /// </summary>
    public class GHGChangeHistoryCommon
    {
        // Farm
        public static void GetChangedPropertyFarm(List<PDRPChangedProperty> modelList, Farm newFarm, Farm oldFarm, string parameterName)
        {
            ChangeHistoryCommon.GetChangedProperty(modelList, newFarm.country, oldFarm.country, parameterName + ".farm.country");
            ChangeHistoryCommon.GetChangedProperty(modelList, newFarm.slug, oldFarm.slug, parameterName + ".farm.slug");
            ChangeHistoryCommon.GetChangedProperty(modelList, newFarm.territory, oldFarm.territory, parameterName + ".farm.territory");
            ChangeHistoryCommon.GetChangedProperty(modelList, newFarm.climate, oldFarm.climate, parameterName + ".farm.climate");
            // average_temperature is a Common, so it expands into two comparisons ending
            // ".farm.average_temperature.value" and ".farm.average_temperature.unit".
            GetChangedPropertyCommon(modelList, newFarm.average_temperature, oldFarm.average_temperature, parameterName + ".farm.average_temperature");
            ChangeHistoryCommon.GetChangedProperty(modelList, newFarm.farm_identifier, oldFarm.farm_identifier, parameterName + ".farm.farm_identifier");
            ChangeHistoryCommon.GetChangedProperty(modelList, newFarm.soil_characteristics, oldFarm.soil_characteristics, parameterName + ".farm.soil_characteristics");
            ChangeHistoryCommon.GetChangedPropertyForDouble(modelList, newFarm.latitude, oldFarm.latitude, parameterName + ".farm.latitude");
            ChangeHistoryCommon.GetChangedPropertyForDouble(modelList, newFarm.longitude, oldFarm.longitude, parameterName + ".farm.longitude");
        }


        // Common
        public static void GetChangedPropertyCommon(List<PDRPChangedProperty> modelList, Common newCommon, Common oldCommon, string parameterName)
        {
            ChangeHistoryCommon.GetChangedPropertyForDouble(modelList, newCommon.Value, oldCommon.Value, parameterName + ".value");
            ChangeHistoryCommon.GetChangedProperty(modelList, newCommon.Unit, oldCommon.Unit, parameterName + ".unit");
        }

        // Fertiliser
        public static void GetChangedPropertyFertiliser(List<PDRPChangedProperty> model, List<Fertiliser> newFertilisers, List<Fertiliser> oldFertilisers, string formName)
        {
            // Equal counts also take this branch, and then no blank row is ever built.
            if (newFertilisers.Count >= oldFertilisers.Count)
            {
                int i = 0;
                foreach (Fertiliser newFertiliser in newFertilisers)
                {
                    // In this branch the blank stands in only for the missing old rows past the
                    // end of the old list.
                    Fertiliser oldFertiliser = i < oldFertilisers.Count ? oldFertilisers[i] : new Fertiliser();
                    FertiliserChangedProperty(model, newFertiliser, oldFertiliser, $"{formName}.fertilisers[{i}]");
                    i++;
                }
            }
            else if (newFertilisers.Count < oldFertilisers.Count)
            {
                int i = 0;
                foreach (Fertiliser oldFertiliser in oldFertilisers)
                {
                    Fertiliser newFertiliser = i < newFertilisers.Count ? newFertilisers[i] : new Fertiliser();
                    FertiliserChangedProperty(model, newFertiliser, oldFertiliser, $"{formName}.fertilisers[{i}]");
                    i++;
                }
            }

        }
        /// <summary>
        /// Receives an indexed path such as "form.fertilisers[0]". Both rows and their
        /// application_rate and custom_ingredients must be non-null, including the padding built by
        /// new Fertiliser(), since all of them are dereferenced without checks.
        /// </summary>
        private static void FertiliserChangedProperty(List<PDRPChangedProperty> model, Fertiliser newFertiliser, Fertiliser oldFertiliser, string formName)
        {
            ChangeHistoryCommon.GetChangedProperty(model, newFertiliser.type, oldFertiliser.type, formName + ".type");

            ChangeHistoryCommon.GetChangedProperty(model, newFertiliser.production, oldFertiliser.production, formName + ".production");

            ChangeHistoryCommon.GetChangedProperty(model, newFertiliser.rate_measure, oldFertiliser.rate_measure, formName + ".rate_measure");

            // method and inhibition_id use the Int variant. type, production, rate_measure and
            // application_date use the general GetChangedProperty.
            ChangeHistoryCommon.GetChangedPropertyForInt(model, newFertiliser.method, oldFertiliser.method, formName + ".method");

            ChangeHistoryCommon.GetChangedPropertyForInt(model, newFertiliser.inhibition_id, oldFertiliser.inhibition_id, formName + ".inhibition_id");
            ChangeHistoryCommon.GetChangedProperty(model, newFertiliser.application_date, oldFertiliser.application_date, formName + ".application_date");

            GetChangedPropertyCommon(model, newFertiliser.application_rate, oldFertiliser.application_rate, formName + ".application_rate");

            // The nested path gives names such as
            // "form.fertilisers[0].custom_ingredients.n_urea_percentage".
            GetChangedPropertyCustomIngredients(model, newFertiliser.custom_ingredients, oldFertiliser.custom_ingredients, formName + ".custom_ingredients");

        }

        /// <summary>
        /// Compares eight nutrient percentage and type-id fields, all through the Int variant, each
        /// named by appending its property name. The method is public, so it can be called outside
        /// fertiliser rows, but both arguments must be non-null.
        /// </summary>
        public static void GetChangedPropertyCustomIngredients(List<PDRPChangedProperty> modelList, CustomIngredients newValue, CustomIngredients oldValue, string parameterName)
        {
            ChangeHistoryCommon.GetChangedPropertyForInt(modelList, newValue.n_ammonia_percentage, oldValue.n_ammonia_percentage, parameterName + ".n_ammonia_percentage");
            ChangeHistoryCommon.GetChangedPropertyForInt(modelList, newValue.n_nitric_percentage, oldValue.n_nitric_percentage, parameterName + ".n_nitric_percentage");
            ChangeHistoryCommon.GetChangedPropertyForInt(modelList, newValue.n_urea_percentage, oldValue.n_urea_percentage, parameterName + ".n_urea_percentage");
            ChangeHistoryCommon.GetChangedPropertyForInt(modelList, newValue.p2o5_percentage, oldValue.p2o5_percentage, parameterName + ".p2o5_percentage");
            ChangeHistoryCommon.GetChangedPropertyForInt(modelList, newValue.p2o5_percentage_type_id, oldValue.p2o5_percentage_type_id, parameterName + ".p2o5_percentage_type_id");
            ChangeHistoryCommon.GetChangedPropertyForInt(modelList, newValue.k2o_percentage, oldValue.k2o_percentage, parameterName + ".k2o_percentage");
            ChangeHistoryCommon.GetChangedPropertyForInt(modelList, newValue.k2o_percentage_type_id, oldValue.k2o_percentage_type_id, parameterName + ".k2o_percentage_type_id");
            ChangeHistoryCommon.GetChangedPropertyForInt(modelList, newValue.n_total_percentage, oldValue.n_total_percentage, parameterName + ".n_total_percentage");
        }


        // DirectEnergy
        public static void GetChangedPropertyDirectEnergy(List<PDRPChangedProperty> model, List<DirectEnergy> newDirectEnergys, List<DirectEnergy> oldDirectEnergys, string formName)
        {
            if (newDirectEnergys.Count >= oldDirectEnergys.Count)
            {
                int i = 0;
                foreach (DirectEnergy newDirectEnergy in newDirectEnergys)
                {
                    DirectEnergy oldDirectEnergy = i < oldDirectEnergys.Count ? oldDirectEnergys[i] : new DirectEnergy();
                    DirectEnergyChangedProperty(model, newDirectEnergy, oldDirectEnergy, $"{formName}.direct_energy[{i}]");
                    i++;
                }
            }
            else if (newDirectEnergys.Count < oldDirectEnergys.Count)
            {
                int i = 0;
                foreach (DirectEnergy oldDirectEnergy in oldDirectEnergys)
                {
                    DirectEnergy newDirectEnergy = i < newDirectEnergys.Count ? newDirectEnergys[i] : new DirectEnergy();
                    DirectEnergyChangedProperty(model, newDirectEnergy, oldDirectEnergy, $"{formName}.direct_energy[{i}]");
                    i++;
                }
            }
        }
        /// <summary>
        /// category goes through the Int variant. usage is a Common, so it adds both "usage.value"
        /// and "usage.unit". The usage of a blank padding row must be non-null for that call to
        /// work.
        /// </summary>
        private static void DirectEnergyChangedProperty(List<PDRPChangedProperty> model, DirectEnergy newDirectEnergy, DirectEnergy oldDirectEnergy, string formName)
        {
            ChangeHistoryCommon.GetChangedPropertyForInt(model, newDirectEnergy.category, oldDirectEnergy.category, formName + ".category");

            ChangeHistoryCommon.GetChangedProperty(model, newDirectEnergy.source, oldDirectEnergy.source, formName + ".source");

            GetChangedPropertyCommon(model, newDirectEnergy.usage, oldDirectEnergy.usage, formName + ".usage");

            ChangeHistoryCommon.GetChangedProperty(model, newDirectEnergy.notes, oldDirectEnergy.notes, formName + ".notes");
        }

        // Transport
        public static void GetChangedPropertyTransport(List<PDRPChangedProperty> model, List<Transport> newTransports, List<Transport> oldTransports, string formName)
        {
            if (newTransports.Count >= oldTransports.Count)
            {
                int i = 0;
                foreach (Transport newTransport in newTransports)
                {
                    Transport oldTransport = i < oldTransports.Count ? oldTransports[i] : new Transport();
                    TransportChangedProperty(model, newTransport, oldTransport, $"{formName}.transport[{i}]");
                    i++;
                }
            }
            else if (newTransports.Count < oldTransports.Count)
            {
                int i = 0;
                foreach (Transport oldTransport in oldTransports)
                {
                    Transport newTransport = i < newTransports.Count ? newTransports[i] : new Transport();
                    TransportChangedProperty(model, newTransport, oldTransport, $"{formName}.transport[{i}]");
                    i++;
                }
            }
        }
        /// <summary>
        /// weight and distance each produce a value and a unit comparison. Notes is written to the
        /// path as lowercase ".notes", so the paths do not always match C# property names.
        /// </summary>
        private static void TransportChangedProperty(List<PDRPChangedProperty> model, Transport newTransport, Transport oldTransport, string formName)
        {
            ChangeHistoryCommon.GetChangedProperty(model, newTransport.mode, oldTransport.mode, formName + ".mode");

            GetChangedPropertyCommon(model, newTransport.weight, oldTransport.weight, formName + ".weight");

            GetChangedPropertyCommon(model, newTransport.distance, oldTransport.distance, formName + ".distance");

            ChangeHistoryCommon.GetChangedProperty(model, newTransport.Notes, oldTransport.Notes, formName + ".notes");
        }

        //GhgFields
        public static void GetChangedPropertyGhgField(List<PDRPChangedProperty> model, List<GhgField> newGhgFields, List<GhgField> oldGhgFields, string formName)
        {
            if (newGhgFields.Count >= oldGhgFields.Count)
            {
                int i = 0;
                foreach (GhgField newGhgField in newGhgFields)
                {
                    GhgField oldGhgField = i < oldGhgFields.Count ? oldGhgFields[i] : new GhgField();
                    GhgFieldChangedProperty(model, newGhgField, oldGhgField, $"{formName}.fields[{i}]");
                    i++;
                }
            }
            else if (newGhgFields.Count < oldGhgFields.Count)
            {
                int i = 0;
                foreach (GhgField oldGhgField in oldGhgFields)
                {
                    GhgField newGhgField = i < newGhgFields.Count ? newGhgFields[i] : new GhgField();
                    GhgFieldChangedProperty(model, newGhgField, oldGhgField, $"{formName}.fields[{i}]");
                    i++;
                }
            }
        }
        /// <summary>
        /// Only the id and name are compared. The paths are camelCase ("fieldId", "fieldName")
        /// while most other sections use snake_case, so anything that matches on paths must use
        /// these exact spellings.
        /// </summary>
        private static void GhgFieldChangedProperty(List<PDRPChangedProperty> model, GhgField newGhgField, GhgField oldGhgField, string formName)
        {
            ChangeHistoryCommon.GetChangedProperty(model, newGhgField.FieldId, oldGhgField.FieldId, formName + ".fieldId");
            ChangeHistoryCommon.GetChangedProperty(model, newGhgField.FieldName, oldGhgField.FieldName, formName + ".fieldName");
        }


        // Herd Section
        public static void GetChangedPropertyHerdSection(List<PDRPChangedProperty> model, List<HerdSection> newHerdSections, List<HerdSection> oldHerdSectionds, string formName)
        {
            if (newHerdSections.Count >= oldHerdSectionds.Count)
            {
                int i = 0;
                foreach (HerdSection newHerdSection in newHerdSections)
                {
                    HerdSection oldHerdSection = i < oldHerdSectionds.Count ? oldHerdSectionds[i] : new HerdSection();
                    HerdSectionChangedProperty(model, newHerdSection, oldHerdSection, $"{formName}.herd_sections[{i}]");
                    i++;
                }
            }
            else if (newHerdSections.Count < oldHerdSectionds.Count)
            {
                int i = 0;
                foreach (HerdSection oldHerdSection in oldHerdSectionds)
                {
                    HerdSection newHerdSection = i < newHerdSections.Count ? newHerdSections[i] : new HerdSection();
                    HerdSectionChangedProperty(model, newHerdSection, oldHerdSection, $"{formName}.herd_sections[{i}]");
                    i++;
                }
            }
        }

        /// <summary>
        /// The animal counts go through the Double variant. The three weight Commons add six value
        /// and unit comparisons to the four plain fields, and each of them must be non-null on both
        /// sides.
        /// </summary>
        public static void HerdSectionChangedProperty(List<PDRPChangedProperty> modelList, HerdSection newHerdSection, HerdSection oldHerdSection, string parameterName)
        {
            ChangeHistoryCommon.GetChangedProperty(modelList, newHerdSection.phase, oldHerdSection.phase, parameterName + ".phase");
            ChangeHistoryCommon.GetChangedPropertyForDouble(modelList, newHerdSection.animals, oldHerdSection.animals, parameterName + ".animals");
            ChangeHistoryCommon.GetChangedPropertyForDouble(modelList, newHerdSection.sold_animals, oldHerdSection.sold_animals, parameterName + ".sold_animals");
            ChangeHistoryCommon.GetChangedPropertyForDouble(modelList, newHerdSection.purchased_animals, oldHerdSection.purchased_animals, parameterName + ".purchased_animals");
            GetChangedPropertyCommon(modelList, newHerdSection.live_weight, oldHerdSection.live_weight, parameterName + ".live_weight");
            GetChangedPropertyCommon(modelList, newHerdSection.sold_weight, oldHerdSection.sold_weight, parameterName + ".sold_weight");
            GetChangedPropertyCommon(modelList, newHerdSection.purchased_weight, oldHerdSection.purchased_weight, parameterName + ".purchased_weight");
        }


        // Grazing
        public static void GetChangedPropertyGrazing(List<PDRPChangedProperty> model, List<Grazing> newGrazings, List<Grazing> oldGrazingds, string formName)
        {
            if (newGrazings.Count >= oldGrazingds.Count)
            {
                int i = 0;
                foreach (Grazing newGrazing in newGrazings)
                {
                    Grazing oldGrazing = i < oldGrazingds.Count ? oldGrazingds[i] : new Grazing();
                    GrazingChangedProperty(model, newGrazing, oldGrazing, $"{formName}.grazing[{i}]");
                    i++;
                }
            }
            else if (newGrazings.Count < oldGrazingds.Count)
            {
                int i = 0;
                foreach (Grazing oldGrazing in oldGrazingds)
                {
                    Grazing newGrazing = i < newGrazings.Count ? newGrazings[i] : new Grazing();
                    GrazingChangedProperty(model, newGrazing, oldGrazing, $"{formName}.grazing[{i}]");
                    i++;
                }
            }
        }

        /// <summary>
        /// herd_section is compared as a plain value, and nothing here checks it against the herd
        /// section list. days uses the Int variant and hours the Double variant, so a change in
        /// either field's type must be matched here.
        /// </summary>
        public static void GrazingChangedProperty(List<PDRPChangedProperty> modelList, Grazing newGrazing, Grazing oldGrazing, string parameterName)
        {
            ChangeHistoryCommon.GetChangedProperty(modelList, newGrazing.herd_section, oldGrazing.herd_section, parameterName + ".herd_section");
            ChangeHistoryCommon.GetChangedPropertyForInt(modelList, newGrazing.days, oldGrazing.days, parameterName + ".days");
            ChangeHistoryCommon.GetChangedPropertyForDouble(modelList, newGrazing.hours, oldGrazing.hours, parameterName + ".hours");
            ChangeHistoryCommon.GetChangedPropertyForInt(modelList, newGrazing.category, oldGrazing.category, parameterName + ".category");
            ChangeHistoryCommon.GetChangedPropertyForDouble(modelList, newGrazing.quality, oldGrazing.quality, parameterName + ".quality");
        }


        // Manure
        public static void GetChangedPropertyManure(List<PDRPChangedProperty> model, List<Manure> newManures, List<Manure> oldManureds, string formName)
        {
            if (newManures.Count >= oldManureds.Count)
            {
                int i = 0;
                foreach (Manure newManure in newManures)
                {
                    Manure oldManure = i < oldManureds.Count ? oldManureds[i] : new Manure();
                    ManureChangedProperty(model, newManure, oldManure, $"{formName}.manure[{i}]");
                    i++;
                }
            }
            else if (newManures.Count < oldManureds.Count)
            {
                int i = 0;
                foreach (Manure oldManure in oldManureds)
                {
                    Manure newManure = i < newManures.Count ? newManures[i] : new Manure();
                    ManureChangedProperty(model, newManure, oldManure, $"{formName}.manure[{i}]");
                    i++;
                }
            }
        }

        /// <summary>
        /// herd_section and type go through the general comparer and allocation through the Double
        /// variant. No check is made that allocations across rows add up to anything.
        /// </summary>
        public static void ManureChangedProperty(List<PDRPChangedProperty> modelList, Manure newManure, Manure oldManure, string parameterName)
        {
            ChangeHistoryCommon.GetChangedProperty(modelList, newManure.herd_section, oldManure.herd_section, parameterName + ".herd_section");
            ChangeHistoryCommon.GetChangedProperty(modelList, newManure.type, oldManure.type, parameterName + ".type");
            ChangeHistoryCommon.GetChangedPropertyForDouble(modelList, newManure.allocation, oldManure.allocation, parameterName + ".allocation");
        }

        // Bedding
        public static void GetChangedPropertyBedding(List<PDRPChangedProperty> model, List<Bedding> newBeddings, List<Bedding> oldBeddingds, string formName)
        {
            if (newBeddings.Count >= oldBeddingds.Count)
            {
                int i = 0;
                foreach (Bedding newBedding in newBeddings)
                {
                    Bedding oldBedding = i < oldBeddingds.Count ? oldBeddingds[i] : new Bedding();
                    BeddingChangedProperty(model, newBedding, oldBedding, $"{formName}.bedding[{i}]");
                    i++;
                }
            }
            else if (newBeddings.Count < oldBeddingds.Count)
            {
                int i = 0;
                foreach (Bedding oldBedding in oldBeddingds)
                {
                    Bedding newBedding = i < newBeddings.Count ? newBeddings[i] : new Bedding();
                    BeddingChangedProperty(model, newBedding, oldBedding, $"{formName}.bedding[{i}]");
                    i++;
                }
            }
        }

        /// <summary>
        /// type is compared as an int. quantity is a Common, so it adds "quantity.value" and
        /// "quantity.unit", and it must be non-null on both rows, including a padding blank.
        /// </summary>
        public static void BeddingChangedProperty(List<PDRPChangedProperty> modelList, Bedding newBedding, Bedding oldBedding, string parameterName)
        {
            ChangeHistoryCommon.GetChangedPropertyForInt(modelList, newBedding.type, oldBedding.type, parameterName + ".type");
            GetChangedPropertyCommon(modelList, newBedding.quantity, oldBedding.quantity, parameterName + ".quantity");
        }
    }
}

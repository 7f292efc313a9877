/*
 * Holds fixed option lists for fertiliser dropdowns, each a List of SelectModel that pairs a
 * string Code with the Content text shown for it. Every list is a public static field built once
 * by its initializer, so all readers share the same list objects and a change made through one
 * reader is seen by every other. Codes only have meaning within the list they come from: several
 * lists reuse a code for different labels, so a stored code must be resolved against the list it
 * was picked from. One list is borrowed from CFTCommon rather than defined here.
 */
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Model;
using System.Collections.Generic;
using System.Linq;

namespace Zaldetor.Web.UI.Commons.Client.CFT.Misc
{
    /// <summary>
    /// All data lives in static fields; an instance carries no state, so callers reach the lists
    /// through the type name.
    /// </summary>
    public class FertiliserSelect
    {
        /// <summary>
        /// Empty constructor: creating an instance runs nothing and adds nothing, because every
        /// list is static.
        /// </summary>
        public FertiliserSelect() { }

        /// <summary>
        /// Product types kept in list order, which is not code order (44, 46, 47, then 3, 4 and so
        /// on), so sorting by Code changes the sequence of options. Each of the 43 codes appears
        /// once here, so a code found in this list maps to exactly one label. Nutrient percentages
        /// exist only inside the Content text; no numeric field holds them.
        /// </summary>
        public static List<SelectModel> FertiliserApplicationsType = new()
        {
            new SelectModel
            {
                // This label gives no composition, unlike the other product entries.
                Code = "44",
                Content = "Compose your own NPK"
            },
            new SelectModel
            {
                Code = "46",
                Content = "Ammonium nitrate - 33.5% N (granulated)"
            },
            new SelectModel
            {
                Code = "47",
                Content = "Ammonium nitrate - 33.5% N (prilled)"
            },
            new SelectModel
            {
                Code = "3",
                Content = "Ammonium sulphate - 21% N"
            },
            new SelectModel
            {
                Code = "4",
                Content = "Ammonium sulphate nitrate - 26%N"
            },
            new SelectModel
            {
                Code = "5",
                Content = "Anhydrous ammonia - 82% N"
            },
            new SelectModel
            {
                Code = "6",
                Content = "Calcium ammonium nitrate - 27% N"
            },
            new SelectModel
            {
                Code = "7",
                Content = "Calcium nitrate - 15.5% N"
            },
            new SelectModel
            {
                Code = "48",
                Content = "Compound NPK - 15% N / 15% K2O / 15% P2O5 (mixed-acid process)"
            },
            new SelectModel
            {
                Code = "49",
                Content = "Compound NPK - 15% N / 15% K2O / 15% P2O5 (nitrophosphate process)"
            },
            new SelectModel
            {
                Code = "10",
                Content = "Diammonium phosphate - 18% N / 46% P2O5"
            },
            new SelectModel
            {
                Code = "15",
                Content = "Monoammonium phosphate - 11% N / 52% P2O5"
            },
            new SelectModel
            {
                Code = "16",
                Content = "Muriate of potash / Potassium chloride - 60% K2O"
            },
            new SelectModel
            {
                Code = "17",
                Content = "Phosphate/Rock Phosphate - 32% P2O5"
            },
            new SelectModel
            {
                Code = "59",
                Content = "Polyhalite - 48% SO3 / 14% K2O / 6% MgO / 17% CaO"
            },
            new SelectModel
            {
                Code = "60",
                Content = "Potassium nitrate - crystallized (caliche method)"
            },
            new SelectModel
            {
                Code = "61",
                Content = "Potassium nitrate - prilled (caliche method)"
            },
            new SelectModel
            {
                Code = "18",
                Content = "Potassium sulphate - 50% K2O / 45% SO3"
            },
            new SelectModel
            {
                Code = "19",
                Content = "Super phosphate - 21% P2O5"
            },
            new SelectModel
            {
                Code = "20",
                Content = "Triple super phosphate - 48% P2O5"
            },
            new SelectModel
            {
                Code = "45",
                Content = "Urea - 46% N"
            },
            new SelectModel
            {
                Code = "22",
                Content = "Urea ammonium nitrate solution - 32% N"
            },
            new SelectModel
            {
                Code = "51",
                Content = "Cattle digestate - 0.26% N"
            },
            new SelectModel
            {
                Code = "50",
                Content = "Cattle digestate - 0.6% N"
            },
            new SelectModel
            {
                Code = "24",
                Content = "Compost (fully aerated production) - 1% N"
            },
            new SelectModel
            {
                Code = "25",
                Content = "Compost (non-fully aerated production) - 1% N"
            },
            new SelectModel
            {
                Code = "23",
                Content = "Compost (zero emissions) - 1% N"
            },
            new SelectModel
            {
                Code = "52",
                Content = "Horse digestate - 0.7% N"
            },
            new SelectModel
            {
                Code = "54",
                Content = "Pig digestate - 0.36% N"
            },
            new SelectModel
            {
                Code = "53",
                Content = "Pig digestate - 0.7% N"
            },
            new SelectModel
            {
                Code = "55",
                Content = "Poultry layer digestate - 1.9% N"
            },
            new SelectModel
            {
                Code = "56",
                Content = "Sheep digestate - 0.7% N"
            },
            new SelectModel
            {
                Code = "31",
                Content = "Broiler/Turkey litter - 3% N"
            },
            new SelectModel
            {
                Code = "26",
                Content = "Cattle manure - 0.6% N"
            },
            new SelectModel
            {
                Code = "32",
                Content = "Cattle slurry - 0.26% N"
            },
            new SelectModel
            {
                Code = "29",
                Content = "Horse manure - 0.7% N"
            },
            new SelectModel
            {
                Code = "27",
                Content = "Pig manure - 0.7% N"
            },
            new SelectModel
            {
                Code = "33",
                Content = "Pig slurry - 0.36% N"
            },
            new SelectModel
            {
                Code = "30",
                Content = "Poultry layer manure - 1.9% N"
            },
            new SelectModel
            {
                Code = "34",
                Content = "Separated pig slurry (liquid part) 0.36% N"
            },
            new SelectModel
            {
                Code = "35",
                Content = "Separated pig slurry (solid part) - 0.5% N"
            },
            new SelectModel
            {
                Code = "28",
                Content = "Sheep manure - 0.7% N"
            },
            new SelectModel
            {
                Code = "13",
                Content = "Limestone - 55% CaCO3 / 29%CaO"
            },
        };
        /// <summary>
        /// Unit choices for a user-supplied impact value. Codes 13 and 19 also appear in the type
        /// list above and the region list below with unrelated labels (13 is limestone there and a
        /// region below), so these codes cannot be read against any other list.
        /// </summary>
        public static List<SelectModel> FertiliserApplicationsProductionCustomImpactValue = new()
        {
            new SelectModel
            {
                // The first unit is a CO2-equivalent per kilogram; the other two name a single gas
                // per kilogram.
                Code = "13",
                Content = "kg CO2e / kgs"
            },
            new SelectModel
            {
                Code = "19",
                Content = "kg N2O / kg"
            },
            new SelectModel
            {
                Code = "42",
                Content = "kg CH4 / kg"
            },
        };
        /// <summary>
        /// Single-entry list, so the choice is fixed, but it keeps the same Code/Content shape as
        /// the other lists.
        /// </summary>
        public static List<SelectModel> FertiliserApplicationsProductionInput = new()
        {
            new SelectModel
            {
                Code = "1",
                Content = "Estimate production impact from region of origin"
            },
        };
        /// <summary>
        /// Region list with 21 entries, codes 2, 3 and 5 to 23; there is no code 1 or 4. Its code-8
        /// to code-18 entries match FertiliserProduction44 entry for entry, and its code-22 and
        /// code-23 entries match FertiliserApplicationsProduction2 and
        /// FertiliserApplicationsProduction3.
        /// </summary>
        public static List<SelectModel> FertiliserProduction = new()
        {
            new SelectModel
            {
                Code = "2",
                Content = "Europe"
            },
            new SelectModel
            {
                Code = "3",
                Content = "China"
            },
            new SelectModel
            {
                Code = "5",
                Content = "North Africa"
            },
            new SelectModel
            {
                Code = "6",
                Content = "USA"
            },
            new SelectModel
            {
                Code = "7",
                Content = "Russia"
            },
            new SelectModel
            {
                Code = "8",
                Content = "Europe 2014"
            },
            new SelectModel
            {
                Code = "9",
                Content = "N America 2014"
            },
            new SelectModel
            {
                Code = "10",
                Content = "S America 2014"
            },
            new SelectModel
            {
                Code = "11",
                Content = "Africa 2014"
            },
            new SelectModel
            {
                Code = "12",
                Content = "Middle East 2014"
            },
            new SelectModel
            {
                Code = "13",
                Content = "Russia (CIS countries) 2014"
            },
            new SelectModel
            {
                Code = "14",
                Content = "SE Asia 2014"
            },
            new SelectModel
            {
                Code = "15",
                Content = "S Asia 2014"
            },
            new SelectModel
            {
                Code = "16",
                Content = "Oceania 2014"
            },
            new SelectModel
            {
                Code = "17",
                Content = "China 2014"
            },
            new SelectModel
            {
                Code = "18",
                Content = "World 2014"
            },
            new SelectModel
            {
                Code = "19",
                Content = "Europe (2006)"
            },
            new SelectModel
            {
                Code = "20",
                Content = "World (2002)"
            },
            new SelectModel
            {
                Code = "21",
                Content = "World (1998)"
            },
            new SelectModel
            {
                Code = "22",
                Content = "World 2019"
            },
            new SelectModel
            {
                Code = "23",
                Content = "Chile 2021"
            },
        };
        /// <summary>
        /// Same eleven entries, codes 8 to 18 with identical labels, as the matching run in
        /// FertiliserProduction, but a separate list object, so editing one leaves the other
        /// unchanged.
        /// </summary>
        public static List<SelectModel> FertiliserProduction44 = new()
        {
            new SelectModel
            {
                Code = "8",
                Content = "Europe 2014"
            },
            new SelectModel
            {
                Code = "9",
                Content = "N America 2014"
            },
            new SelectModel
            {
                Code = "10",
                Content = "S America 2014"
            },
            new SelectModel
            {
                Code = "11",
                Content = "Africa 2014"
            },
            new SelectModel
            {
                Code = "12",
                Content = "Middle East 2014"
            },
            new SelectModel
            {
                Code = "13",
                Content = "Russia (CIS countries) 2014"
            },
            new SelectModel
            {
                Code = "14",
                Content = "SE Asia 2014"
            },
            new SelectModel
            {
                Code = "15",
                Content = "S Asia 2014"
            },
            new SelectModel
            {
                Code = "16",
                Content = "Oceania 2014"
            },
            new SelectModel
            {
                Code = "17",
                Content = "China 2014"
            },
            new SelectModel
            {
                Code = "18",
                Content = "World 2014"
            },
        };
        /// <summary>
        /// Codes 8 to 17: FertiliserProduction44 without its last entry (code 18), again as a
        /// separate list object.
        /// </summary>
        public static List<SelectModel> FertiliserApplicationsProduction = new()
        {
            new SelectModel
            {
                Code = "8",
                Content = "Europe 2014"
            },
            new SelectModel
            {
                Code = "9",
                Content = "N America 2014"
            },
            new SelectModel
            {
                Code = "10",
                Content = "S America 2014"
            },
            new SelectModel
            {
                Code = "11",
                Content = "Africa 2014"
            },
            new SelectModel
            {
                Code = "12",
                Content = "Middle East 2014"
            },
            new SelectModel
            {
                Code = "13",
                Content = "Russia (CIS countries) 2014"
            },
            new SelectModel
            {
                Code = "14",
                Content = "SE Asia 2014"
            },
            new SelectModel
            {
                Code = "15",
                Content = "S Asia 2014"
            },
            new SelectModel
            {
                Code = "16",
                Content = "Oceania 2014"
            },
            new SelectModel
            {
                Code = "17",
                Content = "China 2014"
            },
        };
        /// <summary>
        /// Labels World 2014 with code 7, whereas FertiliserProduction gives that label code 18 and
        /// uses 7 for Russia; the two codes are not interchangeable across these lists.
        /// </summary>
        public static List<SelectModel> FertiliserApplicationsProduction1 = new()
        {
            new SelectModel
            {
                Code = "7",
                Content = "World 2014"
            },
        };
        /// <summary>
        /// Matches the code-22 entry of FertiliserProduction in both code and label.
        /// </summary>
        public static List<SelectModel> FertiliserApplicationsProduction2 = new()
        {
            new SelectModel
            {
                Code = "22",
                Content = "World 2019"
            },
        };
        /// <summary>
        /// Matches the code-23 entry of FertiliserProduction in both code and label.
        /// </summary>
        public static List<SelectModel> FertiliserApplicationsProduction3 = new()
        {
            new SelectModel
            {
                Code = "23",
                Content = "Chile 2021"
            },
        };
        /// <summary>
        /// Code 1 appears in no other region list in this class, so it cannot be resolved against
        /// FertiliserProduction.
        /// </summary>
        public static List<SelectModel> FertiliserApplicationsProduction4 = new()
        {
            new SelectModel
            {
                Code = "1",
                Content = "World"
            },
        };
        /// <summary>
        /// Assigns the reference, not a copy: this field and CFTCommon.ResidueAmountUnit are the
        /// same list object, so a change through either is visible through both. The value is read
        /// once, when this class's static fields are initialised; if the CFTCommon field were later
        /// reassigned, this field would keep the earlier list.
        /// </summary>
        public static List<SelectModel> FertiliserApplicationsRateUnit = CFTCommon.ResidueAmountUnit;
        /// <summary>
        /// Measures in which a rate can be expressed. Apart from the first, the codes are short
        /// lowercase symbols for elements (c, k, n, p) and oxides (so3, k2o, p2o5). K and K2O, and
        /// P and P2O5, have distinct codes, so consumers must not treat them as aliases.
        /// </summary>
        public static List<SelectModel> FertiliserApplicationsRateMeasure = new()
        {
            new SelectModel
            {
                // The product entry measures the whole applied material rather than one nutrient,
                // and it is the only entry without a symbol in its Code.
                Code = "",
                Content = "product"
            },
            new SelectModel
            {
                Code = "c",
                Content = "units of carbon (C)"
            },
            new SelectModel
            {
                Code = "k",
                Content = "units of K (K)"
            },
            new SelectModel
            {
                Code = "n",
                Content = "units of nitrogen (N)"
            },
            new SelectModel
            {
                Code = "p",
                Content = "units of phosphorous (P)"
            },
            new SelectModel
            {
                Code = "so3",
                Content = "units of SO3 (SO3)"
            },
            new SelectModel
            {
                Code = "k2o",
                Content = "units of K2O (K2O)"
            },
            new SelectModel
            {
                Code = "p2o5",
                Content = "units of P2O5 (P2O5)"
            },
        };
        /// <summary>
        /// Method codes are 1, 2, 5 and 6, with no 3 or 4, so a code value is not a list position
        /// and must not be used as an index.
        /// </summary>
        public static List<SelectModel> FertiliserApplicationsMethod = new()
        {
            new SelectModel
            {
                Code = "1",
                Content = "Apply in solution"
            },
            new SelectModel
            {
                Code = "2",
                Content = "Broadcast"
            },
            new SelectModel
            {
                Code = "5",
                Content = "Incorporate"
            },
            new SelectModel
            {
                Code = "6",
                Content = "Fertigation - subsurface drip"
            },
        };
        /// <summary>
        /// Two options: code 1 for no inhibitor and code 2 for a nitrification inhibitor.
        /// </summary>
        public static List<SelectModel> FertiliserApplicationsInhibition = new()
        {
            new SelectModel
            {
                Code = "1",
                Content = "None"
            },
            new SelectModel
            {
                Code = "2",
                Content = "Nitrification inhibitor"
            },
        };
        /// <summary>
        /// Ready-made application presets. The first entry is a prompt rather than a preset: it
        /// sets only Content, so its Code keeps SelectModel's default and differs from the
        /// six-digit preset codes. Each preset label spells out rate, area unit and product, and
        /// the rate exists only in that text.
        /// </summary>
        public static List<SelectModel> FertiliserTemplate = new()
        {
            new SelectModel
            {
                Content = "Select from template",
            },
            new SelectModel
            {
                Code = "272276",
                Content = "12.00 kg / acre of Ammonium nitrate - 33.5% N (granulated) (0% N)",
            },
            new SelectModel
            {
                Code = "272306",
                Content = "100.00 kg / acre of Ammonium nitrate - 33.5% N (granulated) (0% N)",
            },
            new SelectModel
            {
                Code = "277049",
                Content = "3.00 kg / acre of Ammonium sulphate - 21% N (0% N)",
            },
            new SelectModel
            {
                Code = "272381",
                Content = "22.00 kg / acre of Ammonium nitrate - 33.5% N (granulated) (0% N)",
            },
            new SelectModel
            {
                Code = "277709",
                Content = "5.00 kg / acre of Ammonium nitrate - 33.5% N (granulated)",
            },
        };
    }
}

/*
 * Holds fixed, public static lists of SelectModel entries for manure and herd inputs, each entry
 * pairing a Code string with a Content string. Field initializers build the lists once, before the
 * class is first used. Every caller in the process then shares them, so adding, removing or
 * reordering items through any reference changes them for all readers. Most lists are built here,
 * but BeddingAmountUnit reuses a list held by CFTCommon. The class has no methods, so callers read
 * the lists directly.
 */
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Model;

namespace Zaldetor.Web.UI.Commons.Client.CFT.Misc
{
    public class ManureSelect
    {
        /// <summary>
        /// Eight herd entries whose Code and Content are the same text. AnimalCategory below holds
        /// the same eight pairs in the same order, but it is a separate List instance, so an edit
        /// to one list is not seen in the other and the two must be kept in step by hand.
        /// </summary>
        public static List<SelectModel> HerdSection = new()
        {
            new SelectModel() { Code = "Cull cow", Content = "Cull cow" },
            new SelectModel() { Code = "Feeder Steer - Light", Content = "Feeder Steer - Light" },
            new SelectModel() { Code = "Feeder Heifer - Light", Content = "Feeder Heifer - Light" },
            new SelectModel() { Code = "Feeder Heifer - Heavy", Content = "Feeder Heifer - Heavy" },
            new SelectModel() { Code = "Feeder Steer - Heavy", Content = "Feeder Steer - Heavy" },
            new SelectModel() { Code = "Replacement heifers", Content = "Replacement heifers" },
            new SelectModel() { Code = "Cow", Content = "Cow" },
            new SelectModel() { Code = "Herd bull", Content = "Herd bull" }
        };

        /// <summary>
        /// Six entries where Code is a short name and Content may add detail, such as Code "Meat
        /// calves" with Content "Meat calves (younger than 1 year)". Code "Replacement heifers"
        /// also appears in HerdSection with plainer text, so anything that matches entries by Code
        /// treats the two as the same value even though their text differs.
        /// </summary>
        public static List<SelectModel> HerdSectionGL = new()
        {
            new SelectModel() { Code = "Suckler cows", Content = "Suckler cows" },
            new SelectModel() { Code = "Meat calves", Content = "Meat calves (younger than 1 year)" },
            new SelectModel() { Code = "Replacement heifers", Content = "Replacement heifers (1-2 years)" },
            new SelectModel() { Code = "Beef heifers", Content = "Beef heifers" },
            new SelectModel() { Code = "Beef steers", Content = "Beef steers" },
            new SelectModel() { Code = "Bulls", Content = "Bulls" }
        };

        /// <summary>
        /// Same eight pairs as HerdSection, held in its own list instance.
        /// </summary>
        public static List<SelectModel> AnimalCategory = new()
        {
            new SelectModel() { Code = "Cull cow", Content = "Cull cow" },
            new SelectModel() { Code = "Feeder Steer - Light", Content = "Feeder Steer - Light" },
            new SelectModel() { Code = "Feeder Heifer - Light", Content = "Feeder Heifer - Light" },
            new SelectModel() { Code = "Feeder Heifer - Heavy", Content = "Feeder Heifer - Heavy" },
            new SelectModel() { Code = "Feeder Steer - Heavy", Content = "Feeder Steer - Heavy" },
            new SelectModel() { Code = "Replacement heifers", Content = "Replacement heifers" },
            new SelectModel() { Code = "Cow", Content = "Cow" },
            new SelectModel() { Code = "Herd bull", Content = "Herd bull" }
        };
        /// <summary>
        /// Codes stay short, such as "Milk cows", while Content adds the age range or lactation
        /// state. A value stored as the short Code will not equal the longer Content text.
        /// </summary>
        public static List<SelectModel> AnimalCategoryDairy = new()
        {
            new SelectModel() { Code = "Dairy calves", Content = "Dairy calves (0-1 year for replacement of dairy cows)" },
            new SelectModel() { Code = "Meat calves", Content = "Meat calves (0-1 year for beef production)" },
            new SelectModel() { Code = "Heifers", Content = "Heifers (1 year until first calving)" },
            new SelectModel() { Code = "Milk cows", Content = "Milk cows (lactating dairy cows)" },
            new SelectModel() { Code = "Dry cows", Content = "Dry cows (non-lactating dairy cows)" },
            new SelectModel() { Code = "Nursing / suckling cows", Content = "Nursing / suckling cows" }
        };

        /// <summary>
        /// Holds 31 entries sorted alphabetically by Content, not by Code. The Codes are numeric
        /// strings from 1 to 34, with 12, 13 and 17 absent. Because they are strings, sorting by
        /// Code gives "1", "10", "11", … "19", "2" rather than numeric order. The text sort is also
        /// why the Pit storage rows read 1, 12, 3, 4, 6 months. Two entries sharing a Code could
        /// not be told apart by Code.
        /// </summary>
        public static List<SelectModel> ManureType = new()
        {
            new SelectModel() { Code = "15", Content="Aerobic treatment - forced aeration"},
            new SelectModel() { Code = "14", Content="Aerobic treatment - natural aeration"},
            new SelectModel() { Code = "7", Content="Anaerobic Digester, High leakage, low quality technology, high quality gastight storage technology"},
            new SelectModel() { Code = "30", Content="Anaerobic Digester, High leakage, low quality technology, low quality gastight storage technology"},
            new SelectModel() { Code = "31", Content="Anaerobic Digester, High leakage, low quality technology, open storage"},
            new SelectModel() { Code = "27", Content="Anaerobic Digester, Low leakage, High quality gastight storage, best complete industrial technology"},
            new SelectModel() { Code = "28", Content="Anaerobic Digester, Low leakage, High quality industrial technology, low quality gastight storage technology"},
            new SelectModel() { Code = "29", Content="Anaerobic Digester, Low leakage, High quality industrial technology, open storage"},
            new SelectModel() { Code = "10", Content="Composting - In vessel (forced aeration)"},
            new SelectModel() { Code = "26", Content="Composting - Intensive windrow"},
            new SelectModel() { Code = "11", Content="Composting - Passive windrow (infrequent turning)"},
            new SelectModel() { Code = "25", Content="Composting - Static pile (Forced aeration)"},
            new SelectModel() { Code = "16", Content="Daily spread"},
            new SelectModel() { Code = "9", Content="Deep bedding - active mixing (< 1 month)"},
            new SelectModel() { Code = "34", Content="Deep bedding - active mixing (> 1 month)"},
            new SelectModel() { Code = "8", Content="Deep bedding - no mixing (< 1 month)"},
            new SelectModel() { Code = "33", Content="Deep bedding - no mixing (> 1 month)"},
            new SelectModel() { Code = "2", Content="Dry lot"},
            new SelectModel() { Code = "32", Content="Liquid slurry with cover"},
            new SelectModel() { Code = "3", Content="Liquid slurry with natural crust cover"},
            new SelectModel() { Code = "4", Content="Liquid slurry without natural crust cover"},
            new SelectModel() { Code = "6", Content="Pit storage below animal confinements (1 month)"},
            new SelectModel() { Code = "21", Content="Pit storage below animal confinements (12 months)"},
            new SelectModel() { Code = "19", Content="Pit storage below animal confinements (3 months)"},
            new SelectModel() { Code = "20", Content="Pit storage below animal confinements (4 months)"},
            new SelectModel() { Code = "18", Content="Pit storage below animal confinements (6 months)"},
            new SelectModel() { Code = "1", Content="Solid storage"},
            new SelectModel() { Code = "24", Content="Solid storage – Additives"},
            new SelectModel() { Code = "23", Content="Solid storage – Bulking agent addition"},
            new SelectModel() { Code = "22", Content="Solid storage – Covered/compacted"},
            new SelectModel() { Code = "5", Content="Uncovered anaerobic lagoon"},
        };

        /// <summary>
        /// Bedding Codes run from 621 to 624, with lowercase Content text.
        /// </summary>
        public static List<SelectModel> BeddingType = new()
        {
            new SelectModel() { Code = "621", Content="straw" },
            new SelectModel() { Code = "622", Content="sand"},
            new SelectModel() { Code = "623", Content="newspaper" },
            new SelectModel() { Code = "624", Content="sawdust" }
        };

        /// <summary>
        /// Takes the same List object that CFTCommon.ProductRejectedUnit refers to when this class
        /// initialises. Item changes show through both fields, but later reassigning
        /// CFTCommon.ProductRejectedUnit to a new list does not update this field.
        /// </summary>
        public static List<SelectModel> BeddingAmountUnit = CFTCommon.ProductRejectedUnit;

        /// <summary>
        /// Codes start at "2"; there is no entry with Code "1".
        /// </summary>
        public static List<SelectModel> FormCategory = new()
        {
            new SelectModel() { Code = "2", Content = "Confined pasture" },
            new SelectModel() { Code = "3", Content = "Rangeland / rough" }
        };

        public static List<SelectModel> FormQuality = new()
        {
            new SelectModel() { Code = "1", Content = "High" },
            new SelectModel() { Code = "2", Content = "Low" }
        };

        /// <summary>
        /// Codes here are unit abbreviations (ha, acre, m2) rather than numbers, with the full unit
        /// name in Content.
        /// </summary>
        public static List<SelectModel> GrazingAreaUnit = new()
        {
            new SelectModel() { Code = "ha", Content = "hectares" },
            new SelectModel() { Code = "acre", Content = "acres" },
            new SelectModel() { Code = "m2", Content = "square metres" }
        };
    }
}

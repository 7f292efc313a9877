/*
 * Fixed static lists of SelectModel entries for waste water inputs: volume units, oxygen demand
 * units and types, and treatment types. All are built here, and as static fields they are shared
 * by every reader in the process.
 */
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Model;

namespace Zaldetor.Web.UI.Commons.Client.CFT.Misc
{
    public class WasteWaterSelect
    {
        /// <summary>
        /// Codes are unit abbreviations. Imperial and US gallons are separate entries, "gal" and
        /// "gal (US)", and they differ in size (about 4.55 against 3.79 litres), so the two Codes
        /// must not be merged.
        /// </summary>
        public static List<SelectModel> WasteWaterProductionUnit = new()
        {
            new SelectModel() { Code = "litre", Content = "litres" },
            new SelectModel() { Code = "gal", Content = "gallon (imperial)" },
            new SelectModel() { Code = "m3", Content = "cubic metres" },
            new SelectModel() { Code = "gal (US)", Content = "gallons (US)" },
            new SelectModel() { Code = "ha-mm", Content = "hectare millimetres" },
            new SelectModel() { Code = "ha-cm", Content = "hectare centimetres" },
            new SelectModel() { Code = "acre-in", Content = "acre inches" },
            new SelectModel() { Code = "cm3", Content = "cubic centimetres" }
        };


        /// <summary>
        /// Codes "18", "21" and "22" are neither consecutive nor ordered by unit size. Kilograms,
        /// milligrams and grams per litre are told apart only by these Codes.
        /// </summary>
        public static List<SelectModel> OxygenDemandValue = new()
        {
            new SelectModel() { Code = "18", Content = "kg / litre" },
            new SelectModel() { Code = "21", Content = "mg / litre" },
            new SelectModel() { Code = "22", Content = "g / litre" },
        };

        public static List<SelectModel> OxygenDemandType = new()
        {
            new SelectModel() { Code = "1", Content = "Biochemical" },
            new SelectModel() { Code = "2", Content = "Chemical" },
        };

        /// <summary>
        /// Thirteen treatment types with consecutive Codes 1 to 13. Code 5 stays in the list with
        /// its text marked deprecated, so it still counts among the 13 entries.
        /// </summary>
        public static List<SelectModel> WaterTreatmentType = new()
        {
            new SelectModel() { Code = "1", Content = "None - unspecified aquatic environment" },
            new SelectModel() { Code = "2", Content = "None - stagnant sewer" },
            new SelectModel() { Code = "3", Content = "None - fast flowing sewer" },
            new SelectModel() { Code = "4", Content = "Centralized aerobic treatment plant" },
            new SelectModel() { Code = "5", Content = "Sludge anaerobic digestion - DEPRECATED" },
            new SelectModel() { Code = "6", Content = "Anaerobic reactor" },
            new SelectModel() { Code = "7", Content = "Anaerobic lagoon - depth < 2m" },
            new SelectModel() { Code = "8", Content = "Anaerobic lagoon - depth > 2m" },
            new SelectModel() { Code = "9", Content = "None - other than reservoirs, lakes and estuaries" },
            new SelectModel() { Code = "10", Content = "None - reservoirs, lakes and estuaries" },
            new SelectModel() { Code = "11", Content = "Constructed Wetlands - Surface Flow" },
            new SelectModel() { Code = "12", Content = "Constructed Wetlands - Horizontal Subsurface Flow" },
            new SelectModel() { Code = "13", Content = "Constructed Wetlands - Vertical Subsurface Flow" },



        };
    }
}

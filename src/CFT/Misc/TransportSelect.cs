/*
 * Fixed static lists of SelectModel entries for transport: vehicle and vessel types under numeric
 * Codes, a weight unit list shared from CFTCommon, and distance units.
 */
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Model;

namespace Zaldetor.Web.UI.Commons.Client.CFT.Misc
{
    /// <summary>
    /// TransportFactor groups its 19 entries into three Code ranges: 119 to 122 for road goods
    /// vehicles, 130 to 141 for rail, air and ship, and 1217 to 1219 for car and motorbike. The
    /// Codes are strings, so a string sort places "1217" between "121" and "122" and splits these
    /// blocks apart.
    /// </summary>
    public class TransportSelect
    {
        /// <summary>
        /// https://www.ghgprotocol.org/sites/default/files/2023-03/Mobile_sources_emission_factors.xlsx
        /// </summary>
        public static List<SelectModel> TransportFactor = new()
        {
            new SelectModel() { Code = "119", Content = "road HGV (average heavy goods vehicle)" },
            new SelectModel() { Code = "120", Content = "road LGV diesel (light goods vehicle <3.5t)"},
            new SelectModel() { Code = "121", Content = "road LGV petrol (light goods vehicle <3.5t)"},
            new SelectModel() { Code = "122", Content = "road LGV CNG/LPG (<3.5t)" },
            new SelectModel() { Code = "130", Content = "rail"},
            new SelectModel() { Code = "131", Content = "air very short haul (<800km)" },
            new SelectModel() { Code = "132", Content = "air short haul (800 - 3700km)" },
            new SelectModel() { Code = "133", Content = "air long haul (>3700km)" },
            new SelectModel() { Code = "134", Content = "ship small tanker (~1000t)" },
            new SelectModel() { Code = "135", Content = "ship large tanker (~20 000t)" },
            new SelectModel() { Code = "136", Content = "ship very large tanker (>60 000t)" },
            new SelectModel() { Code = "137", Content = "ship small bulk carrier (~2000t)" },
            new SelectModel() { Code = "138", Content = "ship large bulk carrier (~15 000t)" },
            new SelectModel() { Code = "139", Content = "ship very large bulk carrier (~70 000t)" },
            new SelectModel() { Code = "140", Content = "ship small container vessel (0-1999 TEU)" },
            new SelectModel() { Code = "141", Content = "ship large container vessel (2,000+ TEU)" },
            new SelectModel() { Code = "1217", Content = "car diesel" },
            new SelectModel() { Code = "1218", Content = "car petrol" },
            new SelectModel() { Code = "1219", Content = "motorbike" },
        };

        /// <summary>
        /// Shares the list object that CFTCommon.TransportWeightUnit holds when this class
        /// initialises.
        /// </summary>
        public static List<SelectModel> TransportWeightUnit = CFTCommon.TransportWeightUnit;

        /// <summary>
        /// Distance Codes are the abbreviations km and mi.
        /// </summary>
        public static List<SelectModel> TransportDistanceUnit = new()
        {
            new SelectModel() { Code = "km", Content = "kilometres" },
            new SelectModel() { Code = "mi", Content = "miles" }
        };
    }
}

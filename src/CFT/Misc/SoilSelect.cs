/*
 * Fixed static lists of numbered SelectModel entries for soil and climate inputs, plus a
 * temperature unit list shared from CFTCommon.
 */
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Model;

namespace Zaldetor.Web.UI.Commons.Client.CFT.Misc
{
    public class SoilSelect
    {
        /// <summary>
        /// Ten climate entries with Codes "1" to "10" in order. As strings, "10" sorts right after
        /// "1", so sorting by Code would move Boreal Dry to second place.
        /// </summary>
        public static List<SelectModel> SoilMoisture = new()
        {
            new SelectModel() { Code = "1", Content = "Tropical Montane" },
            new SelectModel() { Code = "2", Content = "Tropical Wet" },
            new SelectModel() { Code = "3", Content = "Tropical Moist" },
            new SelectModel() { Code = "4", Content = "Tropical Dry" },
            new SelectModel() { Code = "5", Content = "Warm Temperate Moist" },
            new SelectModel() { Code = "6", Content = "Warm Temperate Dry" },
            new SelectModel() { Code = "7", Content = "Cool Temperate Moist" },
            new SelectModel() { Code = "8", Content = "Cool Temperate Dry" },
            new SelectModel() { Code = "9", Content = "Boreal Moist" },
            new SelectModel() { Code = "10", Content = "Boreal Dry" }
        };

        public static List<SelectModel> SoilCharacteristics = new()
        {
            new SelectModel() { Code = "1", Content = "Sandy Soils" },
            new SelectModel() { Code = "2", Content = "Wetland Soils" },
            new SelectModel() { Code = "3", Content = "Volcanic Soils" },
            new SelectModel() { Code = "4", Content = "Spodic Soils" },
            new SelectModel() { Code = "5", Content = "High Activity Clay Soils" },
            new SelectModel() { Code = "6", Content = "Low Activity Clay Soils" }
        };

        /// <summary>
        /// Only two drainage levels, good and poor, under Codes 1 and 2.
        /// </summary>
        public static List<SelectModel> SoilDrainage = new() {
            new SelectModel() { Code = "1", Content = "good" },
            new SelectModel() { Code = "2", Content = "poor" },
        };

        /// <summary>
        /// Takes the list object held by CFTCommon.TemperaturUnit when this class initialises. It
        /// shares items with that field, but a later reassignment of that field does not reach it.
        /// </summary>
        public static List<SelectModel> TemperatureUnit = CFTCommon.TemperaturUnit;

    }
}

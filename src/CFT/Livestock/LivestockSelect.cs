/*
 * Supplies the fixed option lists for livestock input forms, each a list of SelectModel entries
 * that pair a string Code with display Content. Some lists are built here, and others are assigned
 * straight from CFTCommon, so those fields refer to the same list objects rather than copies. All
 * are public static fields set once when the type is initialized, so any code that changes a list
 * changes it for every form that reads it.
 */
using Zaldetor.Web.UI.Commons.Client.CFT.Misc;
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Model;

namespace Zaldetor.Web.UI.Commons.Client.CFT.Livestock;

/// <summary>
/// Has only static members, so its lists are read through the type name.
/// </summary>
public class LivestockSelect
{
    /// <summary>
    /// Codes run from "1" to "12" in list order, so an entry's code is its index plus one; for
    /// example, Dairy at index 11 has code "12".
    /// </summary>
    public static List<SelectModel> LivestockType = new List<SelectModel>()
    {
        new SelectModel(){Code = "1", Content = "Cattle"},
        new SelectModel(){Code = "2", Content = "Buffalo"},
        new SelectModel(){Code = "3", Content = "Sheep"},
        new SelectModel(){Code = "4", Content = "Pigs"},
        new SelectModel(){Code = "5", Content = "Goats"},
        new SelectModel(){Code = "6", Content = "Camels"},
        new SelectModel(){Code = "7", Content = "Horses"},
        new SelectModel(){Code = "8", Content = "Rabbits"},
        new SelectModel(){Code = "9", Content = "Chickens"},
        new SelectModel(){Code = "10", Content = "Turkeys"},
        new SelectModel(){Code = "11", Content = "Ducks"},
        new SelectModel(){Code = "12", Content = "Dairy"},
    };
    
    
    /// <summary>
    /// Refers to the same list as CFTCommon.ReportingYear, so entries added there appear here too.
    /// </summary>
    public static List<SelectModel> ReportingYear = CFTCommon.ReportingYear;
    /// <summary>
    /// Is the same list object as CFTCommon.ProductFreshUnit, so its options match that list
    /// exactly.
    /// </summary>
    public static List<SelectModel> ProductDryUnit = CFTCommon.ProductFreshUnit;
    
    /// <summary>
    /// Shares CFTCommon.TimeUnit with JuvenilePhaseLengthUnit below, so the two fields hold one
    /// list.
    /// </summary>
    public static List<SelectModel> PhaseLengthUnit = CFTCommon.TimeUnit;
    public static List<SelectModel> JuvenileGrazingType = new List<SelectModel>()
    {
        new SelectModel(){Code = "1", Content = "Pasture"},
        new SelectModel(){Code = "2", Content = "Open grazing"},
        
    };
    /// <summary>
    /// Quality codes rise as quality falls: "1" is High and "3" is Low.
    /// </summary>
    public static List<SelectModel> JuvenileGrazingQuality = new List<SelectModel>()
    {
        new SelectModel(){Code = "1", Content = "High"},
        new SelectModel(){Code = "2", Content = "Medium"},
        new SelectModel(){Code = "3", Content = "Low"},
    };
    /// <summary>
    /// Entries are in alphabetical order of Content with consecutive codes "1" to "29". Because the
    /// codes are strings, sorting by Code would put "10" before "2".
    /// </summary>
    public static List<SelectModel> JuvenileFeedSimpleCropProduct = new List<SelectModel>()
    {
        new SelectModel(){Code = "1", Content = "Chickpea"},
        new SelectModel(){Code = "2", Content = "Cotton"},
        new SelectModel(){Code = "3", Content = "Field Bean(Broad Bean, Faba Bean)"},
        new SelectModel(){Code = "4", Content = "Field Pea"},
        new SelectModel(){Code = "5", Content = "Fodder Legumes"},
        new SelectModel(){Code = "6", Content = "Fodderbeet"},
        new SelectModel(){Code = "7", Content = "Groundnut (Peanut)"},
        new SelectModel(){Code = "8", Content = "Lentil"},
        new SelectModel(){Code = "9", Content = "Maize"},
        new SelectModel(){Code = "10", Content = "Millet"},
        new SelectModel(){Code = "11", Content = "Oats"},
        new SelectModel(){Code = "12", Content = "Oilseed Rape"},
        new SelectModel(){Code = "13", Content = "Pigeon pea/cowpea/mungbean"},
        new SelectModel(){Code = "14", Content = "Potato"},
        new SelectModel(){Code = "15", Content = "Rice"},
        new SelectModel(){Code = "16", Content = "Rye"},
        new SelectModel(){Code = "17", Content = "Safflower"},
        new SelectModel(){Code = "18", Content = "Sorghum"},
        new SelectModel(){Code = "19", Content = "Soybean"},
        new SelectModel(){Code = "20", Content = "Spring barley"},
        new SelectModel(){Code = "21", Content = "Sugarbeet"},
        new SelectModel(){Code = "22", Content = "Sunflower"},
        new SelectModel(){Code = "23", Content = "Sweet Potato"},
        new SelectModel(){Code = "24", Content = "Temperate Grassland: Grass / Legume Swards"},
        new SelectModel(){Code = "25", Content = "Temperate Grassland: Permanent Grass and Sown Grass or Leys"},
        new SelectModel(){Code = "26", Content = "Tropical Grasses"},
        new SelectModel(){Code = "27", Content = "Wheat"},
        new SelectModel(){Code = "28", Content = "Winter barley"},
        new SelectModel(){Code = "29", Content = "Yams and Cocoyams"},
    };
    /// <summary>
    /// Uses the same list object as CFTCommon.ProductRejectedUnit for dry matter intake units.
    /// </summary>
    public static List<SelectModel> JuvenileDryMatterIntakeUnit = CFTCommon.ProductRejectedUnit;
    /// <summary>
    /// Entries are sorted by Content, not by Code, and codes 12, 13 and 17 do not occur. A code
    /// must therefore be matched by value rather than used as a position; for example, code "1",
    /// Solid storage, sits at index 13.
    /// </summary>
    public static List<SelectModel> JuvenileManureType = new List<SelectModel>()
    {
        new SelectModel(){Code = "15", Content = "Aerobic treatment - forced aeration"},
        new SelectModel(){Code = "14", Content = "Aerobic treatment - natural aeration"},
        new SelectModel(){Code = "7", Content = "Anaerobic digester"},
        new SelectModel(){Code = "10", Content = "Composting - forced aeration"},
        new SelectModel(){Code = "11", Content = "Composting - non-forced aeration"},
        new SelectModel(){Code = "16", Content = "Daily spread"},
        new SelectModel(){Code = "9", Content = "Deep bedding - active mixing"},
        new SelectModel(){Code = "8", Content = "Deep bedding - no mixing"},
        new SelectModel(){Code = "2", Content = "Dry lot"},
        new SelectModel(){Code = "3", Content = "Liquid slurry with natural crust cover"},
        new SelectModel(){Code = "4", Content = "Liquid slurry without natural crust cover"},
        new SelectModel(){Code = "6", Content = "Pit storage below animal confinements (< 1 month)"},
        new SelectModel(){Code = "18", Content = "Pit storage below animal confinements (> 1 month)"},
        new SelectModel(){Code = "1", Content = "Solid storage"},
        new SelectModel(){Code = "5", Content = "Uncovered anaerobic lagoon"},
    };
    /// <summary>
    /// Points at CFTCommon.TimeUnit, the same list that PhaseLengthUnit uses.
    /// </summary>
    public static List<SelectModel> JuvenilePhaseLengthUnit = CFTCommon.TimeUnit;
}

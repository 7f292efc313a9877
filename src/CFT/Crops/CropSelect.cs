/*
 * Option lists for the crop assessment form: units and the reporting year taken from CFTCommon,
 * the crop types, and the residue management choices coded "1" to "8".
 */
using Zaldetor.Web.UI.Commons.Client.CFT.Misc;
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Model;

namespace Zaldetor.Web.UI.Commons.Client.CFT.Crops;

public class CropSelect
{
    public static List<SelectModel> ReportingYear = CFTCommon.ReportingYear;
    public static List<SelectModel> FieldSizeUnit = CFTCommon.FieldSizeUnit;
    public static List<SelectModel> ProductFreshUnit = CFTCommon.ProductFreshUnit;
    public static List<SelectModel> ResidueAmountUnit = CFTCommon.ResidueAmountUnit;
    /// <summary>
    /// The seed amount unit reuses CFTCommon's ProductRejectedUnit list.
    /// </summary>
    public static List<SelectModel> SeedAmountUnit = CFTCommon.ProductRejectedUnit;

    /// <summary>
    /// Codes come from list position plus one: "Barley" is "1", "Potato" is "10" and "Wheat" is
    /// "18". Inserting a name therefore shifts the code of every name after it, and stored codes
    /// would then point at different crops.
    /// </summary>
    public static List<SelectModel> CropType = new[]
    {
        "Barley", "Beans", "Canola", "Cotton", "Grass", "Lentils", "Maize", "Oats", "Peas", "Potato", "Rice",
        "Rye", "Sorghum", "Soybeans", "Sugar beet", "Sugarcane", "Sunflower", "Wheat"
    }.Select((name, i) => new SelectModel { Code = (i + 1).ToString(), Content = name }).ToList();

    public static List<SelectModel> ResidueManagement = new()
    {
        new SelectModel { Code = "1", Content = "Incorporated" },
        new SelectModel { Code = "2", Content = "Left on the field" },
        new SelectModel { Code = "3", Content = "Removed" },
        new SelectModel { Code = "4", Content = "Burnt" },
        new SelectModel { Code = "5", Content = "Composted" },
        new SelectModel { Code = "6", Content = "Mulched" },
        new SelectModel { Code = "7", Content = "Straw incorporated shortly before cultivation" },
        new SelectModel { Code = "8", Content = "Straw incorporated long before cultivation" }
    };
}

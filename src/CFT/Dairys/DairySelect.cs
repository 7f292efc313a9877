/*
 * Option lists for the dairy assessment form. The animal categories come from ManureSelect and the
 * weight unit from CFTCommon. The rest are fixed here, some with numeric codes and some whose code
 * is the display text itself.
 */
using Zaldetor.Web.UI.Commons.Client.CFT.Misc;
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Model;

namespace Zaldetor.Web.UI.Commons.Client.CFT.Dairys;

public class DairySelect
{
    public static List<SelectModel> TitleAndSubtitle = ManureSelect.AnimalCategoryDairy;
    public static List<SelectModel> WeightUnit = CFTCommon.WeightUnit;

    public static List<SelectModel> FertilisationApproach = new()
    {
        new SelectModel { Code = "1", Content = "Grazing area only" },
        new SelectModel { Code = "2", Content = "Grazing and forage production area" }
    };

    /// <summary>
    /// Each code equals its label, so a chosen herd section is stored as its name, e.g. "Milk
    /// cows", rather than as a number.
    /// </summary>
    public static List<SelectModel> AdditiveHerdSection = new()
    {
        new SelectModel { Code = "Dairy calves", Content = "Dairy calves" },
        new SelectModel { Code = "Meat calves", Content = "Meat calves" },
        new SelectModel { Code = "Heifers", Content = "Heifers" },
        new SelectModel { Code = "Milk cows", Content = "Milk cows" },
        new SelectModel { Code = "Dry cows", Content = "Dry cows" },
        new SelectModel { Code = "Beef heifers", Content = "Beef heifers" },
        new SelectModel { Code = "Beef steers", Content = "Beef steers" },
        new SelectModel { Code = "Bulls", Content = "Bulls" }
    };

    /// <summary>
    /// Additive types are coded "1" to "5" in the order listed; the stored value is the code, not
    /// the name.
    /// </summary>
    public static List<SelectModel> AdditiveFeedAdditiveType = new()
    {
        new SelectModel { Code = "1", Content = "3-NOP" },
        new SelectModel { Code = "2", Content = "Nitrate" },
        new SelectModel { Code = "3", Content = "Seaweed" },
        new SelectModel { Code = "4", Content = "Monensin" },
        new SelectModel { Code = "5", Content = "Essential oils" }
    };

    /// <summary>
    /// Dose unit codes "1" to "3" map to mg per kg, g per kg and percent.
    /// </summary>
    public static List<SelectModel> AdditiveDoseUnit = new()
    {
        new SelectModel { Code = "1", Content = "mg / kg" },
        new SelectModel { Code = "2", Content = "g / kg" },
        new SelectModel { Code = "3", Content = "%" }
    };

    /// <summary>
    /// Breeds are stored by name; "Other" is the catch-all choice.
    /// </summary>
    public static List<SelectModel> Variety = new()
    {
        new SelectModel { Code = "Holstein-Friesian", Content = "Holstein-Friesian" },
        new SelectModel { Code = "Jersey", Content = "Jersey" },
        new SelectModel { Code = "Brown Swiss", Content = "Brown Swiss" },
        new SelectModel { Code = "Other", Content = "Other" }
    };

    /// <summary>
    /// Codes "1" and "2" say whether the protein figure is true protein or crude protein.
    /// </summary>
    public static List<SelectModel> ProteinMeasure = new()
    {
        new SelectModel { Code = "1", Content = "True protein" },
        new SelectModel { Code = "2", Content = "Crude protein" }
    };
}

/*
 * Fixed static lists of SelectModel entries for pesticide inputs, two of which reuse a unit list
 * from CFTCommon.
 */
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Model;

namespace Zaldetor.Web.UI.Commons.Client.CFT.Misc
{
    public class PesticideSelect
    {
        public static List<SelectModel> ResidueAmountUnit = CFTCommon.ResidueAmountUnit;

        public static List<SelectModel> PesticideCategory = new()
        {
            new SelectModel() { Code = "1", Content = "Seed treatment" },
            new SelectModel() { Code = "2", Content = "Soil treatment" },
            new SelectModel() { Code = "3", Content = "Post-emergence" }
        };

        public static List<SelectModel> PesticidePesticideType = new()
        {
            new SelectModel() { Code = "1", Content = "Pesticide" },
            new SelectModel() { Code = "2", Content = "Fungicide" },
            new SelectModel() { Code = "3", Content = "Herbicide" },
            new SelectModel() { Code = "4", Content = "Insecticide" }
        };

        /// <summary>
        /// Refers to the same list object as ResidueAmountUnit above, since both read
        /// CFTCommon.ResidueAmountUnit, so an item change through either field shows in the other.
        /// </summary>
        public static List<SelectModel> PesticideApplicationRateUnit = CFTCommon.ResidueAmountUnit;
    }
}

/*
 * Option lists for the beef assessment form: the production systems, coded "1" to "3", and lists
 * taken from CFTCommon for the start and end month and year and for the weight unit. Start and end
 * month both use the planting-month list.
 */
using Zaldetor.Web.UI.Commons.Client.CFT.Misc;
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Model;

namespace Zaldetor.Web.UI.Commons.Client.CFT.Beefs;

public class BeefSelect
{
    public static List<SelectModel> ProductionSystem = new()
    {
        new SelectModel { Code = "1", Content = "Global breeding farm" },
        new SelectModel { Code = "2", Content = "Global intermediate / finishing farm" },
        new SelectModel { Code = "3", Content = "Canadian Farm" }
    };

    public static List<SelectModel> DateStartMonth = CFTCommon.DatePlantingMonth;
    public static List<SelectModel> DateEndMonth = CFTCommon.DatePlantingMonth;
    public static List<SelectModel> DateStartYear = CFTCommon.ReportingYear;
    public static List<SelectModel> DateEndYear = CFTCommon.EndYear;
    public static List<SelectModel> WeightUnit = CFTCommon.WeightUnit;
}

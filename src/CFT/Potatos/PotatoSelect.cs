/*
 * Holds fixed option lists for potato form dropdowns, each entry pairing a stored Code with the
 * display text in Content. The lists are public static fields shared by every user of the class.
 * Unloading is the same list instance as ProcessingPowerSource, so a change to one shows in the
 * other. TimeUnit and TemperaturUnit likewise point at the lists held by CFTCommon. Storage offers
 * only the electricity-type sources, reusing the power-source codes so that one code reads the
 * same in both lists.
 */
using Zaldetor.Web.UI.Commons.Client.CFT.Misc;
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Model;

namespace Zaldetor.Web.UI.Commons.Client.CFT.Potatos;

public class PotatoSelect
{
    /// <summary>
    /// Codes are strings, not numbers, and consumers compare or store them as text.
    /// </summary>
    public static List<SelectModel> ProcessingType = new() {
        new SelectModel(){Code = "1", Content = "washing"},
        new SelectModel(){Code = "2", Content = "grading"}
    };

    /// <summary>
    /// Entries are not in code order: 1223 sits after 106, and 127 and later follow 118, so a
    /// sorted display needs its own sort.
    /// </summary>
    public static List<SelectModel> ProcessingPowerSource = new()
    {
        new SelectModel(){Code = "102", Content = "diesel (average biofuel blend)"},
        new SelectModel(){Code = "103", Content = "petrol (average biofuel blend)"},
        new SelectModel(){Code = "104", Content = "bioethanol"},
        new SelectModel(){Code = "105", Content = "Biodiesel ME"},
        new SelectModel(){Code = "106", Content = "electricity (grid)"},
        new SelectModel(){Code = "1223", Content = "Wood Pellets"},
        new SelectModel(){Code = "107", Content = "electricity (hydroelectric)"},
        new SelectModel(){Code = "108", Content = "electricity (wind)"},
        new SelectModel(){Code = "109", Content = "electricity (photo-voltaic)"},
        new SelectModel(){Code = "110", Content = "high-density biomass"},
        new SelectModel(){Code = "111", Content = "fuel wood"},
        new SelectModel(){Code = "112", Content = "coal (by weight)"},
        new SelectModel(){Code = "113", Content = "gas (by weight)"},
        new SelectModel(){Code = "114", Content = "oil (by volume)"},
        new SelectModel(){Code = "115", Content = "gas (by volume)"},
        new SelectModel(){Code = "116", Content = "coal (by energy)"},
        new SelectModel(){Code = "117", Content = "gas (by energy)"},
        new SelectModel(){Code = "118", Content = "oil (by energy)"},
        new SelectModel(){Code = "127", Content = "Bio diesel HVO"},
        new SelectModel(){Code = "128", Content = "bioethanol (low)"},
        new SelectModel(){Code = "342", Content = "propane"},
        new SelectModel(){Code = "343", Content = "CHP onsite (natural gas)"},
        new SelectModel(){Code = "344", Content = "CHP onsite (biogas)"},
        new SelectModel(){Code = "345", Content = "CHP export - electricity (natural gas)"},
        new SelectModel(){Code = "346", Content = "CHP export - heat (natural gas)"},
        new SelectModel(){Code = "347", Content = "CHP export - (biogas)"},
        new SelectModel(){Code = "348", Content = "CHP import - electricity (natural gas)"},
        new SelectModel(){Code = "349", Content = "CHP import - heat (natural gas)"},
        new SelectModel(){Code = "1220", Content = "CHP import (biogas)"},
        new SelectModel(){Code = "1221", Content = "diesel (100% mineral diesel)"},
        new SelectModel(){Code = "1222", Content = "Petrol (100% mineral petrol)"}
    };

    /// <summary>
    /// Assigns the reference, not a copy, so both names share one list.
    /// </summary>
    public static List<SelectModel> Unloading = ProcessingPowerSource;
    /// <summary>
    /// A subset of ProcessingPowerSource carrying identical code and text pairs, for example 106
    /// for "electricity (grid)".
    /// </summary>
    public static List<SelectModel> Storage = new()
    {
        new SelectModel(){Code = "106", Content = "electricity (grid)"},
        new SelectModel(){Code = "107", Content = "electricity (hydroelectric)"},
        new SelectModel(){Code = "108", Content = "electricity (wind)"},
        new SelectModel(){Code = "109", Content = "electricity (photo-voltaic)"},
        new SelectModel(){Code = "345", Content = "CHP export - electricity (natural gas)"},
        new SelectModel(){Code = "348", Content = "CHP import - electricity (natural gas)"}
    };

    /// <summary>
    /// Read from CFTCommon when this type's static fields are initialised, so these fields share
    /// those list instances.
    /// </summary>
    public static List<SelectModel> TimeUnit = CFTCommon.TimeUnit;
    public static List<SelectModel> TemperaturUnit = CFTCommon.TemperaturUnit;
}

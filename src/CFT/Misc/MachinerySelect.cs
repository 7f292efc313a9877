/*
 * Holds fixed code and label pairs for machinery choices: one list of thirteen use categories, one
 * list of specific machine uses per category, and one list of fuel types. Each entry is a
 * SelectModel whose Code is a string and whose Content is the text shown for it. The number at the
 * end of each MachineUse_N field name matches a category Code in MachineUseCategory, so Harvesting
 * ("3") goes with MachineUse_3, but that pairing exists only in the names. All fields are static
 * and are initialised once, when the class is first used.
 */
namespace Zaldetor.Web.UI.Commons.Client.CFT.Misc;

/// <summary>
/// The class has only static fields and no instance state. Each field is a public, writable list
/// that every caller shares, so adding, removing or replacing entries changes the choices for all
/// readers in the process.
/// </summary>
public class MachinerySelect
{
    /// <summary>
    /// Category codes "1" to "13" are a separate code space from the machine-use codes: "1" means
    /// Tillage here but a round baler in MachineUse_3. A stored code is therefore only meaningful
    /// alongside the list it came from.
    /// </summary>
    public static List<Forms.Projects.PIN.Model.SelectModel> MachineUseCategory = new()
        {
            new(){ Code = "1", Content = "Tillage"},
            new(){ Code = "2", Content = "Spraying / Spreading"},
            new(){ Code = "3", Content = "Harvesting"},
            new(){ Code = "4", Content = "Sowing / Planting"},
            new(){ Code = "5", Content = "Fertilisation (commercial)"},
            new(){ Code = "6", Content = "Fertilisation (organic)"},
            new(){ Code = "7", Content = "Mechanical pest management"},
            new(){ Code = "8", Content = "Maintenance"},
            new(){ Code = "9", Content = "Forage harvest - grassland"},
            new(){ Code = "10", Content = "Combine harvest"},
            new(){ Code = "11", Content = "Root harvest"},
            new(){ Code = "12", Content = "Fruits / Orchards"},
            new(){ Code = "13", Content = "Viniculture"}
    };

    /// <summary>
    /// Entries are ordered by label, not by code, so the codes jump ("2", "1110", "5"). Labels
    /// ending in (DEPRECATED) come after that alphabetical run but keep their codes. Because codes
    /// are strings, sorting or comparing them gives text order, where "1110" comes before "2".
    /// </summary>
    public static List<Forms.Projects.PIN.Model.SelectModel> MachineUse_1 = new()
    {
        new(){ Code = "2", Content = "chisel plough"},
        new(){ Code = "1110", Content = "combine harrow (harrow + seed drill)"},
        new(){ Code = "5", Content = "disc harrow"},
        new(){ Code = "47", Content = "disc harrowing"},
        new(){ Code = "8", Content = "grain drill"},
        new(){ Code = "9", Content = "grain drill-notill"},
        new(){ Code = "10", Content = "hoe drill"},
        new(){ Code = "12", Content = "moldboard plough"},
        new(){ Code = "13", Content = "pneumatic drill"},
        new(){ Code = "49", Content = "potato planting"},
        new(){ Code = "1130", Content = "potato planting - potato planter - semiautomatic"},
        new(){ Code = "14", Content = "rod weeder"},
        new(){ Code = "15", Content = "roller harrow"},
        new(){ Code = "48", Content = "roller harrowing"},
        new(){ Code = "16", Content = "roller packer"},
        new(){ Code = "17", Content = "rotary hoe/bed tiller"},
        new(){ Code = "18", Content = "row crop cultivator"},
        new(){ Code = "19", Content = "row crop planter"},
        new(){ Code = "20", Content = "subsoiler"},
        new(){ Code = "1111", Content = "subsoiling (tillage)"},
        new(){ Code = "21", Content = "sweep plough"},
        new(){ Code = "22", Content = "tine harrow/seed handling transport"},
        new(){ Code = "23", Content = "tooth harrow"},
        new(){ Code = "3", Content = "coulter (DEPRECATED)"},
        new(){ Code = "4", Content = "disc gang (DEPRECATED)"},
        new(){ Code = "6", Content = "disk bedder (DEPRECATED)"},
        new(){ Code = "7", Content = "field cultivator/ridger (DEPRECATED)"},
        new(){ Code = "11", Content = "land plane/destoner (DEPRECATED)"},
        new(){ Code = "45", Content = "manure injections (DEPRECATED)"},
        new(){ Code = "50", Content = "potato destoner (DEPRECATED)"},
        new(){ Code = "43", Content = "power harrow (DEPRECATED)"},
        new(){ Code = "42", Content = "ridging (DEPRECATED)"},
    };
    /// <summary>
    /// These spraying and spreading codes ("24" to "26" and "44") come from the same low range used
    /// by the tillage and harvesting lists. No code repeats across the thirteen machine-use lists,
    /// so a machine-use code on its own identifies a single entry.
    /// </summary>
    public static List<Forms.Projects.PIN.Model.SelectModel> MachineUse_2 = new()
    {
        new(){ Code = "44", Content = "biocide spraying"},
        new(){ Code = "25", Content = "fertiliser spraying"},
        new(){ Code = "26", Content = "fertiliser spreading"},
        new(){ Code = "24", Content = "herbicide spraying"},
    };
    /// <summary>
    /// Low codes name a base machine type, and a four-digit code for a more specific variant
    /// follows right after it. For example, "27" beet harvester is followed by "1127" beet
    /// harvester - standard. Deprecated entries are again placed last.
    /// </summary>
    public static List<Forms.Projects.PIN.Model.SelectModel> MachineUse_3 = new()
    {
        new(){ Code = "1", Content = "baler (250 kg round bale)"},
        new(){ Code = "1125", Content = "baler (250 kg square bale)"},
        new(){ Code = "1126", Content = "baler (silage)"},
        new(){ Code = "27", Content = "beet harvester"},
        new(){ Code = "1127", Content = "beet harvester - standard"},
        new(){ Code = "28", Content = "combine"},
        new(){ Code = "29", Content = "corn combine"},
        new(){ Code = "33", Content = "forage harvester"},
        new(){ Code = "1086", Content = "forage harvester - corn hoeing with chipper"},
        new(){ Code = "34", Content = "manure spreader"},
        new(){ Code = "36", Content = "mower-conditioner"},
        new(){ Code = "1128", Content = "mower-conditioner - self-propelling rotary mower with conditioner"},
        new(){ Code = "35", Content = "mower/grader  "},
        new(){ Code = "1087", Content = "mower/grader - rotary mower - cultivation"},
        new(){ Code = "37", Content = "potato harvester"},
        new(){ Code = "38", Content = "potato windrower"},
        new(){ Code = "41", Content = "windrower/swather"},
        new(){ Code = "1129", Content = "windrower/swather - rotary tedder"},
        new(){ Code = "30", Content = "cotton picker (DEPRECATED)"},
        new(){ Code = "31", Content = "cotton stripper/potato topper (DEPRECATED)"},
        new(){ Code = "32", Content = "forage blower/washer (DEPRECATED)"},
        new(){ Code = "39", Content = "rake (DEPRECATED)"},
        new(){ Code = "40", Content = "tomato harvester (DEPRECATED)"},
    };
    /// <summary>
    /// From this category onward, every list uses only four-digit codes.
    /// </summary>
    public static List<Forms.Projects.PIN.Model.SelectModel> MachineUse_4 = new()
    {
        new(){ Code = "1107", Content = "combination rotary harrow/ sower"},
        new(){ Code = "1108", Content = "combination spike drum/sower"},
        new(){ Code = "1109", Content = "mulching - seeding - corn"},
    };
    /// <summary>
    /// With a single entry, a picker built from this list offers one choice.
    /// </summary>
    public static List<Forms.Projects.PIN.Model.SelectModel> MachineUse_5 = new()
    {
        new(){ Code = "1090", Content = "liming"},
    };
    /// <summary>
    /// Organic fertilisation lists two kinds of equipment, with consecutive codes "1091" and
    /// "1092".
    /// </summary>
    public static List<Forms.Projects.PIN.Model.SelectModel> MachineUse_6 = new()
    {
        new(){ Code = "1091", Content = "pump tank truck - drag hose"},
        new(){ Code = "1092", Content = "vacuum tanker"},
    };
    /// <summary>
    /// Codes "1101" to "1103" run in the same order as their labels.
    /// </summary>
    public static List<Forms.Projects.PIN.Model.SelectModel> MachineUse_7 = new()
    {
        new(){ Code = "1101", Content = "flaming"},
        new(){ Code = "1102", Content = "grooming"},
        new(){ Code = "1103", Content = "hoeing and grooming"},
    };
    /// <summary>
    /// This is the only entry for Maintenance.
    /// </summary>
    public static List<Forms.Projects.PIN.Model.SelectModel> MachineUse_8 = new()
    {
        new(){ Code = "1100", Content = "scrubbing"},
    };
    /// <summary>
    /// Code "1137" comes first even though it is larger than the others, because the list is
    /// ordered by label.
    /// </summary>
    public static List<Forms.Projects.PIN.Model.SelectModel> MachineUse_9 = new()
    {
        new(){ Code = "1137", Content = "forage harvester - grassland"},
        new(){ Code = "1093", Content = "wagon for ventilated hay "},
        new(){ Code = "1094", Content = "wagon for wilted material"},
        new(){ Code = "1095", Content = "wrapping of bales"},
    };
    /// <summary>
    /// Combine-harvest uses, with codes "1088" and "1089".
    /// </summary>
    public static List<Forms.Projects.PIN.Model.SelectModel> MachineUse_10 = new()
    {
        new(){ Code = "1088", Content = "peas harvester"},
        new(){ Code = "1089", Content = "pressing of dry crop (straw/hay) high-density pick-up baler (13 kg/bale)"},
    };
    /// <summary>
    /// Label order puts "1106" before "1105", so list position cannot be used to infer a code.
    /// </summary>
    public static List<Forms.Projects.PIN.Model.SelectModel> MachineUse_11 = new()
    {
        new(){ Code = "1104", Content = "potato lifter loader"},
        new(){ Code = "1106", Content = "self-propelling potato harvester"},
        new(){ Code = "1105", Content = "self-propelling potato lifter loader"},
    };
    /// <summary>
    /// Orchard codes run from "1096" to "1099" in label order.
    /// </summary>
    public static List<Forms.Projects.PIN.Model.SelectModel> MachineUse_12 = new()
    {
        new(){ Code = "1096", Content = "crop protection - syringe (orchards)"},
        new(){ Code = "1097", Content = "fertiliser spraying (orchards)"},
        new(){ Code = "1098", Content = "mulching - flail mulcher (orchards)"},
        new(){ Code = "1099", Content = "winter cut - flail mulcher"},
    };
    /// <summary>
    /// Viniculture codes run consecutively from "1112" to "1123", in the same order as the labels.
    /// </summary>
    public static List<Forms.Projects.PIN.Model.SelectModel> MachineUse_13 = new()
    {
        new(){ Code = "1112", Content = "all-around weeder"},
        new(){ Code = "1113", Content = "chopping wine wood"},
        new(){ Code = "1114", Content = "crop protection - syringe (viniculture)"},
        new(){ Code = "1115", Content = "foliage cut"},
        new(){ Code = "1116", Content = "grape harvester"},
        new(){ Code = "1117", Content = "grass seeding"},
        new(){ Code = "1118", Content = "grubbing"},
        new(){ Code = "1119", Content = "hilling of  mounds"},
        new(){ Code = "1120", Content = "millingmowing - disc mower"},
        new(){ Code = "1121", Content = "mulching - flail mulcher (viniculture)"},
        new(){ Code = "1122", Content = "roatry cultivation of tramlines"},
        new(){ Code = "1123", Content = "subsoiling (viniculture)"},
    };
    /// <summary>
    /// Fuel types are a separate list whose codes do not appear in any machine-use list. "102" and
    /// "103" are blended fuels, while "1220" and "1221" are their 100% mineral counterparts,
    /// matched diesel to diesel and petrol to petrol.
    /// </summary>
    public static List<Forms.Projects.PIN.Model.SelectModel> MachineUseFuelType = new()
    {
        new(){ Code = "102", Content = "diesel (average biofuel blend)"},
        new(){ Code = "103", Content = "petrol (average biofuel blend)"},
        new(){ Code = "1220", Content = "diesel (100% mineral diesel)"},
        new(){ Code = "1221", Content = "petrol (100% mineral petrol)"},
    };
}

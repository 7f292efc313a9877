/*
 * Supplies fixed option lists for selection inputs, each entry pairing a stored Code with a
 * Content label for display. The change lists store a before-and-after pair as JSON text in Code,
 * while the forest, tree and unit lists use numeric strings. All lists are public static fields,
 * so every caller shares the same List instances. Some fields hold the list object owned by
 * CFTCommon or by another field here rather than a copy. The class keeps no instance state and
 * depends on no call order beyond static field initialization.
 */
namespace Zaldetor.Web.UI.Commons.Client.CFT.Misc
{
    using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Model;

    public class CarbonSelect
    {
        /// <summary>
        /// Creates an instance with nothing to set up; all data lives in static fields and is read
        /// through the type name.
        /// </summary>
        public CarbonSelect()
        {
        }

        /// <summary>
        /// Takes the reference held by CFTCommon.ReportingYear when this type's static fields
        /// initialize, so both names reach one list object and a change made through either shows
        /// in the other. If CFTCommon.ReportingYear is reassigned later, this field keeps the
        /// earlier list.
        /// </summary>
        public static List<SelectModel> ReportingYear = CFTCommon.ReportingYear;

        /// <summary>
        /// Thirty-six entries, one for each ordered pair of six land categories, grouped by the
        /// from value in the order cultivated, paddy, perennial, set-aside, native-grassland,
        /// native-forest, with the to values in the same order inside each group. Code is JSON text
        /// with from and to keys, and entries whose two values match carry a No change label.
        /// Example: Paddy &gt;&gt; Perennial has from index 1 and to index 2, so it sits at
        /// position 1 * 6 + 2 = 8 and stores {"from": "paddy", "to": "perennial"}.
        /// </summary>
        public static List<SelectModel> LandUseChange = new()
        {
            new SelectModel(){ Code = "{\"from\": \"cultivated\", \"to\": \"cultivated\"}", Content="Cultivated (No change)"},
            new SelectModel(){ Code = "{\"from\": \"cultivated\", \"to\": \"paddy\"}", Content="Cultivated >> Paddy"},
            new SelectModel(){ Code = "{\"from\": \"cultivated\", \"to\": \"perennial\"}", Content="Cultivated >> Perennial"},
            new SelectModel(){ Code = "{\"from\": \"cultivated\", \"to\": \"set-aside\"}", Content="Cultivated >> Set-aside"},
            new SelectModel(){ Code = "{\"from\": \"cultivated\", \"to\": \"native-grassland\"}", Content="Cultivated >> Native Grassland"},
            new SelectModel(){ Code = "{\"from\": \"cultivated\", \"to\": \"native-forest\"}", Content="Cultivated >> Native Forest"},
            new SelectModel(){ Code = "{\"from\": \"paddy\", \"to\": \"cultivated\"}", Content="Paddy >> Cultivated"},
            new SelectModel(){ Code = "{\"from\": \"paddy\", \"to\": \"paddy\"}", Content="Paddy (No change)"},
            new SelectModel(){ Code = "{\"from\": \"paddy\", \"to\": \"perennial\"}", Content="Paddy >> Perennial"},
            new SelectModel(){ Code = "{\"from\": \"paddy\", \"to\": \"set-aside\"}", Content="Paddy >> Set-aside"},
            new SelectModel(){ Code = "{\"from\": \"paddy\", \"to\": \"native-grassland\"}", Content="Paddy >> Native Grassland"},
            new SelectModel(){ Code = "{\"from\": \"paddy\", \"to\": \"native-forest\"}", Content="Paddy >> Native Forest"},
            new SelectModel(){ Code = "{\"from\": \"perennial\", \"to\": \"cultivated\"}", Content="Perennial >> Cultivated"},
            new SelectModel(){ Code = "{\"from\": \"perennial\", \"to\": \"paddy\"}", Content="Perennial >> Paddy"},
            new SelectModel(){ Code = "{\"from\": \"perennial\", \"to\": \"perennial\"}", Content="Perennial (No change)"},
            new SelectModel(){ Code = "{\"from\": \"perennial\", \"to\": \"set-aside\"}", Content="Perennial >> Set-aside"},
            new SelectModel(){ Code = "{\"from\": \"perennial\", \"to\": \"native-grassland\"}", Content="Perennial >> Native Grassland"},
            new SelectModel(){ Code = "{\"from\": \"perennial\", \"to\": \"native-forest\"}", Content="Perennial >> Native Forest"},
            new SelectModel(){ Code = "{\"from\": \"set-aside\", \"to\": \"cultivated\"}", Content="Set-aside >> Cultivated"},
            new SelectModel(){ Code = "{\"from\": \"set-aside\", \"to\": \"paddy\"}", Content="Set-aside >> Paddy"},
            new SelectModel(){ Code = "{\"from\": \"set-aside\", \"to\": \"perennial\"}", Content="Set-aside >> Perennial"},
            new SelectModel(){ Code = "{\"from\": \"set-aside\", \"to\": \"set-aside\"}", Content="Set-aside (No change)"},
            new SelectModel(){ Code = "{\"from\": \"set-aside\", \"to\": \"native-grassland\"}", Content="Set-aside >> Native Grassland"},
            new SelectModel(){ Code = "{\"from\": \"set-aside\", \"to\": \"native-forest\"}", Content="Set-aside >> Native Forest"},
            new SelectModel(){ Code = "{\"from\": \"native-grassland\", \"to\": \"cultivated\"}", Content="Native Grassland >> Cultivated"},
            new SelectModel(){ Code = "{\"from\": \"native-grassland\", \"to\": \"paddy\"}", Content="Native Grassland >> Paddy"},
            new SelectModel(){ Code = "{\"from\": \"native-grassland\", \"to\": \"perennial\"}", Content="Native Grassland >> Perennial"},
            new SelectModel(){ Code = "{\"from\": \"native-grassland\", \"to\": \"set-aside\"}", Content="Native Grassland >> Set-aside"},
            new SelectModel(){ Code = "{\"from\": \"native-grassland\", \"to\": \"native-grassland\"}", Content="Native Grassland (No change)"},
            new SelectModel(){ Code = "{\"from\": \"native-grassland\", \"to\": \"native-forest\"}", Content="Native Grassland >> Native Forest"},
            new SelectModel(){ Code = "{\"from\": \"native-forest\", \"to\": \"cultivated\"}", Content="Native Forest >> Cultivated"},
            new SelectModel(){ Code = "{\"from\": \"native-forest\", \"to\": \"paddy\"}", Content="Native Forest >> Paddy"},
            new SelectModel(){ Code = "{\"from\": \"native-forest\", \"to\": \"perennial\"}", Content="Native Forest >> Perennial"},
            new SelectModel(){ Code = "{\"from\": \"native-forest\", \"to\": \"set-aside\"}", Content="Native Forest >> Set-aside"},
            new SelectModel(){ Code = "{\"from\": \"native-forest\", \"to\": \"native-grassland\"}", Content="Native Forest >> Native Grassland"},
            new SelectModel(){ Code = "{\"from\": \"native-forest\", \"to\": \"native-forest\"}", Content="Native Forest (No change)"
}
        };

        /// <summary>
        /// Nine entries pairing the three tillage levels full, reduced and no-till each with each,
        /// grouped by from in that order and ordered the same way by to inside each group. Example:
        /// No-till &gt;&gt; Reduced has from index 2 and to index 1, giving position 2 * 3 + 1 = 7.
        /// Code uses the same from/to JSON layout as LandUseChange.
        /// </summary>
        public static List<SelectModel> TillageChange = new() {
            new SelectModel(){ Code = "{\"from\": \"full\", \"to\": \"full\"}", Content="Full (No change)"},
            new SelectModel(){ Code = "{\"from\": \"full\", \"to\": \"reduced\"}", Content="Full >> Reduced"},
            new SelectModel(){ Code = "{\"from\": \"full\", \"to\": \"no-till\"}", Content="Full >> No-till"},
            new SelectModel(){ Code = "{\"from\": \"reduced\", \"to\": \"full\"}", Content="Reduced >> Full"},
            new SelectModel(){ Code = "{\"from\": \"reduced\", \"to\": \"reduced\"}", Content="Reduced (No change)"},
            new SelectModel(){ Code = "{\"from\": \"reduced\", \"to\": \"no-till\"}", Content="Reduced >> No-till"},
            new SelectModel(){ Code = "{\"from\": \"no-till\", \"to\": \"full\"}", Content="No-till >> Full"},
            new SelectModel(){ Code = "{\"from\": \"no-till\", \"to\": \"reduced\"}", Content="No-till >> Reduced"},
            new SelectModel(){ Code = "{\"from\": \"no-till\", \"to\": \"no-till\"}", Content="No-till (No change)"},};

        /// <summary>
        /// Sixteen entries pairing four carbon input levels each with each, in the order high
        /// without manure, high with manure, medium, low for both from and to, so the pair at from
        /// index i and to index j sits at position i * 4 + j. For example, Medium C Input &gt;&gt;
        /// Low C Input is 2 * 4 + 3 = 11. The labels spell out the levels, while Code keeps the
        /// hyphenated keys.
        /// </summary>
        public static List<SelectModel> CoverChange = new(){
            new SelectModel(){ Code = "{\"from\": \"high-c-input-without-manure\", \"to\": \"high-c-input-without-manure\"}", Content="High C Input without manure (No change)"},
            new SelectModel(){ Code = "{\"from\": \"high-c-input-without-manure\", \"to\": \"high-c-input-with-manure\"}", Content="High C Input without manure >> High C Input with manure"},
            new SelectModel(){ Code = "{\"from\": \"high-c-input-without-manure\", \"to\": \"medium-c-input\"}", Content="High C Input without manure >> Medium C Input"},
            new SelectModel(){ Code = "{\"from\": \"high-c-input-without-manure\", \"to\": \"low-c-input\"}", Content="High C Input without manure >> Low C Input"},
            new SelectModel(){ Code = "{\"from\": \"high-c-input-with-manure\", \"to\": \"high-c-input-without-manure\"}", Content="High C Input with manure >> High C Input without manure"},
            new SelectModel(){ Code = "{\"from\": \"high-c-input-with-manure\", \"to\": \"high-c-input-with-manure\"}", Content="High C Input with manure (No change)"},
            new SelectModel(){ Code = "{\"from\": \"high-c-input-with-manure\", \"to\": \"medium-c-input\"}", Content="High C Input with manure >> Medium C Input"},
            new SelectModel(){ Code = "{\"from\": \"high-c-input-with-manure\", \"to\": \"low-c-input\"}", Content="High C Input with manure >> Low C Input"},
            new SelectModel(){ Code = "{\"from\": \"medium-c-input\", \"to\": \"high-c-input-without-manure\"}", Content="Medium C Input >> High C Input without manure"},
            new SelectModel(){ Code = "{\"from\": \"medium-c-input\", \"to\": \"high-c-input-with-manure\"}", Content="Medium C Input >> High C Input with manure"},
            new SelectModel(){ Code = "{\"from\": \"medium-c-input\", \"to\": \"medium-c-input\"}", Content="Medium C Input (No change)"},
            new SelectModel(){ Code = "{\"from\": \"medium-c-input\", \"to\": \"low-c-input\"}", Content="Medium C Input >> Low C Input"},
            new SelectModel(){ Code = "{\"from\": \"low-c-input\", \"to\": \"high-c-input-without-manure\"}", Content="Low C Input >> High C Input without manure"},
            new SelectModel(){ Code = "{\"from\": \"low-c-input\", \"to\": \"high-c-input-with-manure\"}", Content="Low C Input >> High C Input with manure"},
            new SelectModel(){ Code = "{\"from\": \"low-c-input\", \"to\": \"medium-c-input\"}", Content="Low C Input >> Medium C Input"},
            new SelectModel(){ Code = "{\"from\": \"low-c-input\", \"to\": \"low-c-input\"}", Content="Low C Input (No change)"}
        };

        /// <summary>
        /// Fifteen forest types with Code values "1" to "15" in list order. The codes are strings,
        /// so a lookup compares text, not list position. Labels of one climate zone are not
        /// contiguous: the subtropical entries are codes 1, 2, 11 and 12.
        /// </summary>
        public static List<SelectModel> LucForest = new(){
            new SelectModel(){ Code = "1", Content="subtropical dry forest"},
            new SelectModel(){ Code = "2", Content="subtropical mountain systems"},
            new SelectModel(){ Code = "3", Content="tropical dry forest"},
            new SelectModel(){ Code = "4", Content="tropical moist deciduous forest"},
            new SelectModel(){ Code = "5", Content="tropical mountain systems"},
            new SelectModel(){ Code = "6", Content="tropical rain forest"},
            new SelectModel(){ Code = "7", Content="tropical shrubland"},
            new SelectModel(){ Code = "8", Content="boreal coniferous forest"},
            new SelectModel(){ Code = "9", Content="boreal mountain system"},
            new SelectModel(){ Code = "10", Content="boreal tundra woodland"},
            new SelectModel(){ Code = "11", Content="subtropical humid forest"},
            new SelectModel(){ Code = "12", Content="subtropical steppe"},
            new SelectModel(){ Code = "13", Content="temperate continental forest"},
            new SelectModel(){ Code = "14", Content="temperate mountain systems"},
            new SelectModel(){ Code = "15", Content="temperate oceanic forest"}
        };

        /// <summary>
        /// Twelve tree types with string codes "1" to "12" in list order. A selection is identified
        /// by its Code, and Content is only the label shown.
        /// </summary>
        public static List<SelectModel> TreeBiomassTreeType = new(){
            new SelectModel(){ Code = "1", Content="coffee (arabica)"},
            new SelectModel(){ Code = "2", Content="shade (Cordia alliodora, Juglans olanchana, Inga tonduzzi, I. punctata)"},
            new SelectModel(){ Code = "3", Content="Tropical Moist Hardwood"},
            new SelectModel(){ Code = "4", Content="Tropical wet hardwood"},
            new SelectModel(){ Code = "5", Content="temperate/tropical pines"},
            new SelectModel(){ Code = "6", Content="temperate US eastern hardwood"},
            new SelectModel(){ Code = "7", Content="palm(Chrysophylla sp)"},
            new SelectModel(){ Code = "8", Content="palm (Attalea cohune)"},
            new SelectModel(){ Code = "9", Content="palm (Sabal sp)"},
            new SelectModel(){ Code = "10", Content="palm(Attalea phalarata)"},
            new SelectModel(){ Code = "11", Content="palm (Euterpe precatoria)"},
            new SelectModel(){ Code = "12", Content="palm (Phenakospermun guianensis)"}
        };

        /// <summary>
        /// Two density units whose codes, "54" and "55", do not start at 1, so they cannot double
        /// as list indexes, and a saved value maps back to its label only by searching Code.
        /// TreeBiomassNumTreesDeltaUnit reuses this same list object.
        /// </summary>
        public static List<SelectModel> TreeBiomassDensityLastYearUnit = new() {
            new SelectModel(){ Code = "54", Content="trees / hectare"},
            new SelectModel(){ Code = "55", Content="trees / acre"},
        };

        /// <summary>
        /// Points at the CFTCommon.PumpingUnit list object rather than a copy, so the size unit
        /// choices are that list's entries. Any change to that list appears here and in
        /// TreeBiomassSizeThisYearUnit too.
        /// </summary>
        public static List<SelectModel> TreeBiomassSizeLastYearUnit = CFTCommon.PumpingUnit;

        /// <summary>
        /// Shares the one CFTCommon.PumpingUnit list with TreeBiomassSizeLastYearUnit, so both size
        /// inputs offer identical choices.
        /// </summary>
        public static List<SelectModel> TreeBiomassSizeThisYearUnit = CFTCommon.PumpingUnit;

        /// <summary>
        /// Reuses the density unit list object. Static field initializers run in textual order, so
        /// this line must stay below TreeBiomassDensityLastYearUnit; placed above it, this field
        /// would capture null.
        /// </summary>
        public static List<SelectModel> TreeBiomassNumTreesDeltaUnit = TreeBiomassDensityLastYearUnit;
    }
}

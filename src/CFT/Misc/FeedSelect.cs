/*
 * Holds fixed option sets for a feed form: feed items grouped into categories, a single "compose
 * your own" choice, animal groups, regions and unit choices. Each option set is a List of
 * SelectModel pairs with a string Code and a display Content, except two plain string lists that
 * name feeds only by their text. All members are public static fields filled by initializers when
 * the type is first used, so there is no instance to create and no call order to follow. Feed
 * codes do not repeat across the feed category lists. Region and unit codes reuse the same numbers
 * in their own ranges, so a code only has meaning together with the list it came from.
 */
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Model;
using System.Collections.Generic;

namespace Zaldetor.Web.UI.Commons.Client.CFT.Misc
{
    /// <summary>
    /// Declares only static members, so every reader shares the same list objects. The fields are
    /// not readonly and the lists are mutable, so an Add, Remove or reassignment anywhere changes
    /// the options seen by every other caller in the process.
    /// </summary>
    public class FeedSelect
    {
        /// <summary>
        /// Takes whatever list CFTCommon.WeightUnit holds when this type is initialized.
        /// FeedDryMatterUnit further down is read from the same source, so a change to
        /// CFTCommon.WeightUnit affects both option sets.
        /// </summary>
        public static List<SelectModel> WeightUnit = CFTCommon.WeightUnit;

        /// <summary>
        /// A one-entry list with code "87". No feed category list below uses that number, so it
        /// stays distinct from every feed code; a new feed entry added to any category must avoid
        /// it.
        /// </summary>
        public static List<SelectModel> ComposeYourOwn = new List<SelectModel>() { new SelectModel() {Code="87", Content="Compose your own feed"} };

        /// <summary>
        /// Codes 1 to 12 run in sequence, then 76, 81, 82, 83 and 86 follow out of numeric order.
        /// Entries keep the order they are written in, not the order of their codes. Several texts
        /// differ only slightly, such as "Grass hay" (76) beside "Grass hay - on farm" (4) and
        /// "Grass hay - off farm" (5), so any match on Content has to use the exact string. Every
        /// text in this list also appears in FeedComponentList.
        /// </summary>
        public static List<SelectModel> Roughages =  new List<SelectModel>() 
        {
            new SelectModel() { Code = "1", Content = "Grass fresh managed - on farm" },
            new SelectModel() { Code = "2", Content = "Grass fresh managed - off farm" },
            new SelectModel() { Code = "3", Content = "Grass fresh (extensive)" },
            new SelectModel() { Code = "4", Content = "Grass hay - on farm" },
            new SelectModel() { Code = "5", Content = "Grass hay - off farm" },
            new SelectModel() { Code = "6", Content = "Grass silage - on farm" },
            new SelectModel() { Code = "7", Content = "Grass silage - off farm" },
            new SelectModel() { Code = "8", Content = "Maize silage" },
            new SelectModel() { Code = "9", Content = "Lucerne / Alfalfa silage" },
            new SelectModel() { Code = "10", Content = "Other fodder" },
            new SelectModel() { Code = "11", Content = "Straw" },
            new SelectModel() { Code = "12", Content = "Other crop residues" },
            new SelectModel() { Code = "76", Content = "Grass hay" },
            new SelectModel() { Code = "81", Content = "Lucerne/Alfalfa hay" },
            new SelectModel() { Code = "82", Content = "Clover hay" },
            new SelectModel() { Code = "83", Content = "Oat hay" },
            new SelectModel() { Code = "86", Content = "Sorghum silage" }
        };

        /// <summary>
        /// Codes 13 to 20 continue directly after the roughage range, and 88 and 89 are appended
        /// after them. The numbers 88 and 89, like every number up to 89, also appear in FeedRegion
        /// with unrelated meanings, which is why a code must be read against its own list. Of these
        /// entries only "Other cereals" (20) is named in FeedComponentList2, and none are in
        /// FeedComponentList.
        /// </summary>
        public static List<SelectModel> Cereals = new List<SelectModel>()
        {
            new SelectModel() { Code = "13", Content = "Wheat" },
            new SelectModel() { Code = "14", Content = "Barley" },
            new SelectModel() { Code = "15", Content = "Maize / corn grain" },
            new SelectModel() { Code = "16", Content = "Oats" },
            new SelectModel() { Code = "17", Content = "Rice" },
            new SelectModel() { Code = "18", Content = "Rye" },
            new SelectModel() { Code = "19", Content = "Sorghum" },
            new SelectModel() { Code = "20", Content = "Other cereals" },
            new SelectModel() { Code = "88", Content = "High wheat or barley diet (up to 15% forage)" },
            new SelectModel() { Code = "89", Content = "High corn diet (up to 15% forage)" }
        };

        /// <summary>
        /// Codes 21 to 26 are contiguous, then 74, 75, 78 and 79 follow. Among the feed lists in
        /// this class the numbers 77, 84 and 85 belong to no entry. "Molasses" (78) and "Sugarbeet
        /// / sugarcane molasses" (26) are separate entries with separate codes. "Maize / Corn
        /// gluten feed (a by-product of processing)" is named in FeedComponentList, and "Brewer's
        /// grain", "Potato starch", "Bypass fat" and "Whey powder" are named in FeedComponentList2.
        /// </summary>
        public static List<SelectModel> ProcessingByProducts = new List<SelectModel>()
        {
            new SelectModel() { Code = "21", Content = "Brans" },
            new SelectModel() { Code = "22", Content = "Maize / Corn gluten feed (a by-product of processing)" },
            new SelectModel() { Code = "23", Content = "Dried distillers grains (DDGS) / Draff" },
            new SelectModel() { Code = "24", Content = "Brewer's grain" },
            new SelectModel() { Code = "25", Content = "Potato starch" },
            new SelectModel() { Code = "26", Content = "Sugarbeet / sugarcane molasses" },
            new SelectModel() { Code = "74", Content = "Soy hull" },
            new SelectModel() { Code = "75", Content = "Bypass fat" },
            new SelectModel() { Code = "78", Content = "Molasses" },
            new SelectModel() { Code = "79", Content = "Whey powder" }
        };

        /// <summary>
        /// The largest feed list, with 27 entries: codes 27 to 29, then a jump to 50 to 73, because
        /// 30 to 49 belong to the cake, pulse, root-crop and other lists. The percentages and
        /// regions are part of each Content string, not separate data. Every text here is repeated
        /// verbatim, in the same order, in FeedComponentList, so editing one text here needs the
        /// same edit there or the two lists stop agreeing.
        /// </summary>
        public static List<SelectModel> CompoundFeed = new List<SelectModel>()
        {
            new SelectModel() { Code = "27", Content = "Compound dairy feed: default (15% soy)" },
            new SelectModel() { Code = "28", Content = "Compound dairy feed: high (46%) soy, high protein" },
            new SelectModel() { Code = "29", Content = "Compound dairy feed: low (8%) soy, high protein" },
            new SelectModel() { Code = "50", Content = "Compound dairy feed: Mexico big farm (milking) (21% soy)" },
            new SelectModel() { Code = "51", Content = "Compound dairy feed: Mexico big farm (dry) (0% soy)" },
            new SelectModel() { Code = "52", Content = "Compound dairy feed: Mexico big farm (milking) (40% soy)" },
            new SelectModel() { Code = "53", Content = "Compound dairy feed: Mexico big farm (dry) (20% DDG, 0% soy)" },
            new SelectModel() { Code = "54", Content = "Compound dairy feed: Mexico small farm (milking) (8% soy)" },
            new SelectModel() { Code = "55", Content = "Compound dairy feed: Mexico small farm (dry) (4.5% soy)" },
            new SelectModel() { Code = "56", Content = "Compound dairy feed: Brazil (30% soy)" },
            new SelectModel() { Code = "57", Content = "Compound dairy feed: Poland (20% soy)" },
            new SelectModel() { Code = "58", Content = "Compound dairy feed: Poland (10% soy)" },
            new SelectModel() { Code = "59", Content = "Compound dairy feed: Argentina (20% soy)" },
            new SelectModel() { Code = "60", Content = "Compound dairy feed: South Africa (6% soy)" },
            new SelectModel() { Code = "61", Content = "Compound dairy feed: Spain (20% soy)" },
            new SelectModel() { Code = "62", Content = "Compound dairy feed: Spain (42% soy)" },
            new SelectModel() { Code = "63", Content = "Compound dairy feed: Spain (0% soy)" },
            new SelectModel() { Code = "64", Content = "Compound dairy feed: Germany (4% sugar molasses, 0% DDG, 0% soy)" },
            new SelectModel() { Code = "65", Content = "Compound dairy feed: Germany (3% sugar molasses, 0% DDG, 0% soy)" },
            new SelectModel() { Code = "66", Content = "Compound dairy feed: Germany (3% sugar molasses, 10% DDG, 0% soy)" },
            new SelectModel() { Code = "67", Content = "Compound dairy feed: Belgium (10% soy)" },
            new SelectModel() { Code = "68", Content = "Compound dairy feed: Belgium (65% soy)" },
            new SelectModel() { Code = "69", Content = "Compound dairy feed: Belgium (16% soy)" },
            new SelectModel() { Code = "70", Content = "Compound dairy feed: Russia East (0% soy)" },
            new SelectModel() { Code = "71", Content = "Compound dairy feed: Russia South (0% soy)" },
            new SelectModel() { Code = "72", Content = "Compound dairy feed: Russia West (5% soy)" },
            new SelectModel() { Code = "73", Content = "Compound dairy feed: Algeria (28% soy)" },
        };

        /// <summary>
        /// Codes 30 to 35 are contiguous. "Soybean cake/meal" (30) is a different entry from
        /// "Soybean" (36) in Pulses. Only "Other oil cake/meal" (35) is named in FeedComponentList,
        /// and none of these texts is in FeedComponentList2.
        /// </summary>
        public static List<SelectModel> CakesMeal = new List<SelectModel>()
        {
            new SelectModel() { Code = "30", Content = "Soybean cake/meal" },
            new SelectModel() { Code = "31", Content = "Rapeseed cake/meal" },
            new SelectModel() { Code = "32", Content = "Sunflower cake/meal" },
            new SelectModel() { Code = "33", Content = "Cottonseed cake/meal" },
            new SelectModel() { Code = "34", Content = "Palm kernel cake/meal" },
            new SelectModel() { Code = "35", Content = "Other oil cake/meal" }
        };

        /// <summary>
        /// Codes 36 to 39 are contiguous. "Beans" (38) and "Other pulses" (39) are named in
        /// FeedComponentList2, while "Soybean" and "Peas" appear in neither string list.
        /// </summary>
        public static List<SelectModel> Pulses = new List<SelectModel>()
        {
            new SelectModel() { Code = "36", Content = "Soybean" },
            new SelectModel() { Code = "37", Content = "Peas" },
            new SelectModel() { Code = "38", Content = "Beans" },
            new SelectModel() { Code = "39", Content = "Other pulses" },
        };

        /// <summary>
        /// Codes 40 to 43 are contiguous. "Other root crops" (43) is in FeedComponentList and
        /// "Sweet potato" (41) is in FeedComponentList2. "Cassava / tapioca" and "Fodder beet" are
        /// in neither.
        /// </summary>
        public static List<SelectModel> RootCrops = new List<SelectModel>()
        {
            new SelectModel() { Code = "40", Content = "Cassava / tapioca" },
            new SelectModel() { Code = "41", Content = "Sweet potato" },
            new SelectModel() { Code = "42", Content = "Fodder beet" },
            new SelectModel() { Code = "43", Content = "Other root crops" },
        };

        /// <summary>
        /// Codes 44 to 49, plus 80 appended at the end. "Other feed", "Milk powder (dry matter)"
        /// and "Organic household waste" are named in FeedComponentList. "Vegetables residues",
        /// "Citrus pulp" and "Mineral mix" are named in FeedComponentList2. "Sugar beet pulp" (48)
        /// is in neither.
        /// </summary>
        public static List<SelectModel> Other = new List<SelectModel>()
        {
            new SelectModel() { Code = "44", Content = "Other feed" },
            new SelectModel() { Code = "45", Content = "Vegetables residues" },
            new SelectModel() { Code = "46", Content = "Milk powder (dry matter)" },
            new SelectModel() { Code = "47", Content = "Organic household waste" },
            new SelectModel() { Code = "48", Content = "Sugar beet pulp" },
            new SelectModel() { Code = "49", Content = "Citrus pulp" },
            new SelectModel() { Code = "80", Content = "Mineral mix" },
        };

        /// <summary>
        /// Unlike the numbered lists, Code and Content hold the same text here, so the label is the
        /// code and editing an entry's wording changes its code as well. The light and heavy
        /// variants are separate entries and are not grouped: steer light, heifer light, heifer
        /// heavy, then steer heavy.
        /// </summary>
        public static List<SelectModel> FeedSection = new List<SelectModel>()
        {
            new SelectModel() { Code = "Cull cow", Content = "Cull cow" },
            new SelectModel() { Code = "Feeder Steer - Light", Content = "Feeder Steer - Light" },
            new SelectModel() { Code = "Feeder Heifer - Light", Content = "Feeder Heifer - Light" },
            new SelectModel() { Code = "Feeder Heifer - Heavy", Content = "Feeder Heifer - Heavy" },
            new SelectModel() { Code = "Feeder Steer - Heavy", Content = "Feeder Steer - Heavy" },
            new SelectModel() { Code = "Replacement heifers", Content = "Replacement heifers" },
            new SelectModel() { Code = "Cow", Content = "Cow" },
            new SelectModel() { Code = "Herd bull", Content = "Herd bull" },
        };

        /// <summary>
        /// Holds 89 entries with codes "1" to "89" and no gaps. Whole countries, sub-national areas
        /// such as the Canadian regions and US states, and aggregates such as "Global (world)" and
        /// "European Union + EFTA" each get their own code, so nothing in this data links a state
        /// to its country. Codes are written as literals, so inserting an entry in the middle does
        /// not renumber the rest, and a new region needs a code no other entry here uses.
        /// </summary>
        public static List<SelectModel> FeedRegion = new List<SelectModel>()
        {
            new SelectModel() { Code = "1", Content = "Argentina" },
            new SelectModel() { Code = "2", Content = "Austria" },
            new SelectModel() { Code = "3", Content = "Australia" },
            new SelectModel() { Code = "4", Content = "Belgium" },
            new SelectModel() { Code = "5", Content = "Bulgaria" },
            new SelectModel() { Code = "6", Content = "Brazil" },
            new SelectModel() { Code = "7", Content = "Canada" },
            new SelectModel() { Code = "8", Content = "Canada, Atlantic region" },
            new SelectModel() { Code = "9", Content = "Canada, Ontario province" },
            new SelectModel() { Code = "10", Content = "Canada, Quebec province" },
            new SelectModel() { Code = "11", Content = "Canada, Western region" },
            new SelectModel() { Code = "12", Content = "Switzerland" },
            new SelectModel() { Code = "13", Content = "China" },
            new SelectModel() { Code = "14", Content = "Colombia" },
            new SelectModel() { Code = "15", Content = "Czechia" },
            new SelectModel() { Code = "16", Content = "Germany" },
            new SelectModel() { Code = "17", Content = "Denmark" },
            new SelectModel() { Code = "18", Content = "Estonia" },
            new SelectModel() { Code = "19", Content = "Spain" },
            new SelectModel() { Code = "20", Content = "Finland" },
            new SelectModel() { Code = "21", Content = "France" },
            new SelectModel() { Code = "22", Content = "Global (world)" },
            new SelectModel() { Code = "23", Content = "Greece" },
            new SelectModel() { Code = "24", Content = "Hungary" },
            new SelectModel() { Code = "25", Content = "Indonesia" },
            new SelectModel() { Code = "26", Content = "Ireland" },
            new SelectModel() { Code = "27", Content = "India" },
            new SelectModel() { Code = "28", Content = "Italy" },
            new SelectModel() { Code = "29", Content = "Lithuania" },
            new SelectModel() { Code = "30", Content = "Latvia" },
            new SelectModel() { Code = "31", Content = "Mexico" },
            new SelectModel() { Code = "32", Content = "Malaysia" },
            new SelectModel() { Code = "33", Content = "Netherlands" },
            new SelectModel() { Code = "34", Content = "Norway" },
            new SelectModel() { Code = "35", Content = "Philippines" },
            new SelectModel() { Code = "36", Content = "Pakistan" },
            new SelectModel() { Code = "37", Content = "Poland" },
            new SelectModel() { Code = "38", Content = "Portugal" },
            new SelectModel() { Code = "39", Content = "European Union + EFTA" },
            new SelectModel() { Code = "40", Content = "Romania" },
            new SelectModel() { Code = "41", Content = "Sudan" },
            new SelectModel() { Code = "42", Content = "Sweden" },
            new SelectModel() { Code = "43", Content = "Slovenia" },
            new SelectModel() { Code = "44", Content = "Slovakia" },
            new SelectModel() { Code = "45", Content = "Senegal" },
            new SelectModel() { Code = "46", Content = "Thailand" },
            new SelectModel() { Code = "47", Content = "Ukraine" },
            new SelectModel() { Code = "48", Content = "Uganda" },
            new SelectModel() { Code = "49", Content = "United Kingdom" },
            new SelectModel() { Code = "50", Content = "United States of America" },
            new SelectModel() { Code = "51", Content = "United States of America, Alabama state" },
            new SelectModel() { Code = "52", Content = "United States of America, Arkansas state" },
            new SelectModel() { Code = "53", Content = "United States of America, Arizona state" },
            new SelectModel() { Code = "54", Content = "United States of America, California state" },
            new SelectModel() { Code = "55", Content = "United States of America, Colorado state" },
            new SelectModel() { Code = "56", Content = "United States of America, Delaware state" },
            new SelectModel() { Code = "57", Content = "United States of America, Florida state" },
            new SelectModel() { Code = "58", Content = "United States of America, Georgia state" },
            new SelectModel() { Code = "59", Content = "United States of America, Iowa state" },
            new SelectModel() { Code = "60", Content = "United States of America, Idaho state" },
            new SelectModel() { Code = "61", Content = "United States of America, Illinois state" },
            new SelectModel() { Code = "62", Content = "United States of America, Indiana state" },
            new SelectModel() { Code = "63", Content = "United States of America, Kansas state" },
            new SelectModel() { Code = "64", Content = "United States of America, Kentucky state" },
            new SelectModel() { Code = "65", Content = "United States of America, Louisiana state" },
            new SelectModel() { Code = "66", Content = "United States of America, Maryland state" },
            new SelectModel() { Code = "67", Content = "United States of America, Michigan state" },
            new SelectModel() { Code = "68", Content = "United States of America, Minnesota state" },
            new SelectModel() { Code = "69", Content = "United States of America, Missouri state" },
            new SelectModel() { Code = "70", Content = "United States of America, Mississippi state" },
            new SelectModel() { Code = "71", Content = "United States of America, Montana state" },
            new SelectModel() { Code = "72", Content = "United States of America, North Carolina state" },
            new SelectModel() { Code = "73", Content = "United States of America, North Dakota state" },
            new SelectModel() { Code = "74", Content = "United States of America, Nebraska state" },
            new SelectModel() { Code = "75", Content = "United States of America, New York state" },
            new SelectModel() { Code = "76", Content = "United States of America, Ohio state" },
            new SelectModel() { Code = "77", Content = "United States of America, Oklahoma state" },
            new SelectModel() { Code = "78", Content = "United States of America, Oregon state" },
            new SelectModel() { Code = "79", Content = "United States of America, Pennsylvania state" },
            new SelectModel() { Code = "80", Content = "United States of America, South Carolina state" },
            new SelectModel() { Code = "81", Content = "United States of America, South Dakota state" },
            new SelectModel() { Code = "82", Content = "United States of America, Tennessee state" },
            new SelectModel() { Code = "83", Content = "United States of America, Texas state" },
            new SelectModel() { Code = "84", Content = "United States of America, Virginia state" },
            new SelectModel() { Code = "85", Content = "United States of America, Washington state" },
            new SelectModel() { Code = "86", Content = "United States of America, Wisconsin state" },
            new SelectModel() { Code = "87", Content = "Venezuela (Bolivarian Republic of)" },
            new SelectModel() { Code = "88", Content = "Viet Nam" },
            new SelectModel() { Code = "89", Content = "South Africa" },

        };

        /// <summary>
        /// Holds 50 feed texts with no codes, so any test against this list compares exact display
        /// strings rather than Code values. It covers all 17 roughages, all 27 compound feeds, the
        /// corn gluten feed, and five single items from the cake, root-crop and other lists. No
        /// text here also appears in FeedComponentList2. For example, "Grass hay" (code 76) is
        /// found here, while "Wheat" (13) is in neither string list.
        /// </summary>
        public static List<string> FeedComponentList = new List<string>()
        {
            "Grass fresh managed - on farm",
            "Grass fresh managed - off farm",
            "Grass fresh (extensive)",
            "Grass hay - on farm",
            "Grass hay - off farm",
            "Grass silage - on farm",
            "Grass silage - off farm",
            "Maize silage",
            "Lucerne / Alfalfa silage",
            "Other fodder",
            "Straw",
            "Other crop residues",
            "Grass hay",
            "Lucerne/Alfalfa hay",
            "Clover hay",
            "Oat hay",
            "Sorghum silage",
            "Maize / Corn gluten feed (a by-product of processing)",
            "Compound dairy feed: default (15% soy)",
            "Compound dairy feed: high (46%) soy, high protein",
            "Compound dairy feed: low (8%) soy, high protein",
            "Compound dairy feed: Mexico big farm (milking) (21% soy)",
            "Compound dairy feed: Mexico big farm (dry) (0% soy)",
            "Compound dairy feed: Mexico big farm (milking) (40% soy)",
            "Compound dairy feed: Mexico big farm (dry) (20% DDG, 0% soy)",
            "Compound dairy feed: Mexico small farm (milking) (8% soy)",
            "Compound dairy feed: Mexico small farm (dry) (4.5% soy)",
            "Compound dairy feed: Brazil (30% soy)",
            "Compound dairy feed: Poland (20% soy)",
            "Compound dairy feed: Poland (10% soy)",
            "Compound dairy feed: Argentina (20% soy)",
            "Compound dairy feed: South Africa (6% soy)",
            "Compound dairy feed: Spain (20% soy)",
            "Compound dairy feed: Spain (42% soy)",
            "Compound dairy feed: Spain (0% soy)",
            "Compound dairy feed: Germany (4% sugar molasses, 0% DDG, 0% soy)",
            "Compound dairy feed: Germany (3% sugar molasses, 0% DDG, 0% soy)",
            "Compound dairy feed: Germany (3% sugar molasses, 10% DDG, 0% soy)",
            "Compound dairy feed: Belgium (10% soy)",
            "Compound dairy feed: Belgium (65% soy)",
            "Compound dairy feed: Belgium (16% soy)",
            "Compound dairy feed: Russia East (0% soy)",
            "Compound dairy feed: Russia South (0% soy)",
            "Compound dairy feed: Russia West (5% soy)",
            "Compound dairy feed: Algeria (28% soy)",
            "Other oil cake/meal",
            "Other root crops",
            "Other feed",
            "Milk powder (dry matter)",
            "Organic household waste"
        };

        /// <summary>
        /// Holds 11 feed texts drawn from the cereal, processing, pulse, root-crop and other lists,
        /// and none from roughages, compound feed or cakes. Like FeedComponentList it depends on
        /// exact text: "Brewer's grain", including its apostrophe, must match the Content in
        /// ProcessingByProducts character for character.
        /// </summary>
        public static List<string> FeedComponentList2 = new List<string>()
        {
            "Other cereals",
            "Brewer's grain",
            "Potato starch",
            "Bypass fat",
            "Whey powder",
            "Beans",
            "Other pulses",
            "Sweet potato",
            "Vegetables residues",
            "Citrus pulp",
            "Mineral mix"
        };

        /// <summary>
        /// Static field initializers run in the order written. WeightUnit near the top and this
        /// field therefore both read CFTCommon.WeightUnit during the same type initialization, and
        /// they end up with the same unit choices as long as that source returns the same list.
        /// </summary>
        public static List<SelectModel> FeedDryMatterUnit = CFTCommon.WeightUnit;

		/// <summary>
		/// Each of the three custom unit lists offers exactly one choice. This one and
		/// CustomProteinContentUnit use the same code "71" with the same "g / kg" text, so a stored
		/// unit code alone does not tell which of the two lists it came from.
		/// </summary>
		public static List<SelectModel> CustomDryMatterUnit = new List<SelectModel>
		{
			new SelectModel() { Code = "71", Content = "g / kg" },
		};

		/// <summary>
		/// Code "72" with "MJ / kg" is the only energy unit offered. The numbers 71 and 72 are also
		/// compound-feed codes in CompoundFeed, with unrelated meanings, so these unit codes only
		/// make sense within the unit lists.
		/// </summary>
		public static List<SelectModel> CustomDeCattleUnit = new List<SelectModel>
		{
			new SelectModel() { Code = "72", Content = "MJ / kg" },
		};

		/// <summary>
		/// Repeats the dry-matter choice exactly, with code "71" and "g / kg". A change to one of
		/// these two lists is not carried over to the other, because each is built from its own
		/// initializer.
		/// </summary>
		public static List<SelectModel> CustomProteinContentUnit = new List<SelectModel>
		{
			new SelectModel() { Code = "71", Content = "g / kg" },
		};
	}
}

/*
 * Holds the fixed option lists behind select inputs: year ranges; time, temperature, area, mass,
 * volume, depth and residue-rate units; and planting month and part of month. It also holds a set
 * of status strings. Each list is a public static field of SelectModel items that pairs a Code
 * string with a Content label, kept in the order written. Only the two year lists are computed, by
 * GetYearRange, once when the type is initialized; the rest are literal. Every caller shares the
 * same list instances, so a change made through one reference shows up for all.
 */
using System.Collections.Generic;
using System.Linq;
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Model;

namespace Zaldetor.Web.UI.Commons.Client.CFT.Misc
{
   /// <summary>
   /// Static fields initialize in textual order when the type is first used; ReportingYear and
   /// EndYear only call a static method, so their place above the literal lists does not matter,
   /// and their years stay fixed at the value read then.
   /// </summary>
   public class CFTCommon
   {
      // Property used for year select.
      public static List<SelectModel> ReportingYear = GetYearRange(2);

      // Property used for year select.
      public static List<SelectModel> EndYear = GetYearRange(4);

      // One function for year range of properties.
      private static List<SelectModel> GetYearRange(int addRange)
      {
         List<SelectModel> selectModels = new List<SelectModel>();
         // Earliest year offered by both year lists.
         int smallestYear = 1980;

         // The count is the current year minus 1980 plus addRange, so the range runs from 1980 to
         // current year plus addRange minus 1, newest first. For current year N, addRange 2 gives
         // N-1978 entries ending at N+1, and addRange 4 ends at N+3. The literal 1980 here must
         // match smallestYear, or the last year moves. Enumerable.Range throws if the count is
         // negative.
         foreach (var year in (Enumerable.Range(smallestYear, System.DateTime.Now.Year - 1980 + addRange).ToList()).OrderByDescending(x => x))
         {
            // Code and Content carry the same year text, so the selected value and the label are
            // identical.
            selectModels.Add(new SelectModel { Code = year.ToString(), Content = year.ToString() });
         }

         return selectModels;
      }

      // Property used for unit select.
      // Property used for time unit select.
      public static List<SelectModel> TimeUnit = new()
      {
         new SelectModel { Code = "y", Content = "years" },
         new SelectModel { Code = "mo", Content = "months" },
         new SelectModel { Code = "wk", Content = "weeks" },
         new SelectModel { Code = "day", Content = "days" }
      };

      // Property used for unit select.
      // Property used for temperature unit select.
      public static List<SelectModel> TemperaturUnit = new()
      {
         new SelectModel { Code = "5", Content = "°C" },
         new SelectModel { Code = "6", Content = "°F" }
      };

      // Property used for unit select.
      // Property used for field size unit select.
      public static List<SelectModel> FieldSizeUnit = new()
      {
         new SelectModel { Code = "10", Content = "hectares" },
         new SelectModel { Code = "11", Content = "acres" },
         new SelectModel { Code = "56", Content = "square metres" }
      };

      // Property used for unit select.
      // Property used for fresh product & maturated product select.
      public static List<SelectModel> ProductFreshUnit = new()
      {
         new SelectModel { Code = "kg", Content = "kilograms" },
         new SelectModel { Code = "tonne", Content = "tonnes" },
         new SelectModel { Code = "litre", Content = "litres" },
         new SelectModel { Code = "ton", Content = "tons (US short)" },
         new SelectModel { Code = "gal", Content = "gallon (imperial)" },
         new SelectModel { Code = "lb", Content = "pounds" },
         new SelectModel { Code = "gal (US)", Content = "gallons (US)" },
         new SelectModel { Code = "unit", Content = "units" }
      };

      // Property used for unit select.
      // Property used for transport product weight per truck unit select.
      public static List<SelectModel> TransportWeightUnit = new()
      {
         new SelectModel { Code = "kg", Content = "kilograms" },
         new SelectModel { Code = "tonne", Content = "tonnes" },
         new SelectModel { Code = "ton", Content = "tons (US short)" },
         new SelectModel { Code = "lb", Content = "pounds" }
      };

      // Property used for date select.
      // Property used for date of planting related.
      public static List<SelectModel> DatePlantingTime = new()
      {
         new SelectModel { Code = "1", Content = "start" },
         new SelectModel { Code = "2", Content = "middle" },
         new SelectModel { Code = "3", Content = "end" }
      };

      // Property used for select.
      // Property used for date of planting related.
      public static List<SelectModel> DatePlantingMonth = new()
      {
         new SelectModel { Code = "1", Content = "January" },
         new SelectModel { Code = "2", Content = "February" },
         new SelectModel { Code = "3", Content = "March" },
         new SelectModel { Code = "4", Content = "April" },
         new SelectModel { Code = "5", Content = "May" },
         new SelectModel { Code = "6", Content = "June" },
         new SelectModel { Code = "7", Content = "July" },
         new SelectModel { Code = "8", Content = "August" },
         new SelectModel { Code = "9", Content = "September" },
         new SelectModel { Code = "10", Content = "October" },
         new SelectModel { Code = "11", Content = "November" },
         new SelectModel { Code = "12", Content = "December" }
      };

      /// <summary>
      /// Holds the same four mass units and codes, in the same order, as TransportWeightUnit, but
      /// as a separate list instance.
      /// </summary>
      public static List<SelectModel> ProductRejectedUnit = new()
      {
         new SelectModel { Code = "kg", Content = "kilograms" },
         new SelectModel { Code = "tonne", Content = "tonnes" },
         new SelectModel { Code = "ton", Content = "tons (US short)" },
         new SelectModel { Code = "lb", Content = "pounds" }
      };

      /// <summary>
      /// Codes here are numeric strings rather than abbreviations like kg or tonne, so a stored
      /// value must be matched against this list's own codes.
      /// </summary>
      public static List<SelectModel> ResidueAmountUnit = new()
      {
         new SelectModel { Code = "8", Content = "kg / acre" },
         new SelectModel { Code = "12", Content = "tonne / ha" },
         new SelectModel { Code = "24", Content = "kg / ha" },
         new SelectModel { Code = "29", Content = "tonne / acre" },
         new SelectModel { Code = "30", Content = "lb / acre" }
      };

      /// <summary>
      /// Depth or length units keyed by their abbreviation, with the unit spelled out in Content.
      /// </summary>
      public static List<SelectModel> PumpingUnit = new()
      {
         new SelectModel { Code = "m", Content = "metres" },
         new SelectModel { Code = "cm", Content = "centimetres" },
         new SelectModel { Code = "in", Content = "inches" },
         new SelectModel { Code = "ft", Content = "feet" },
         new SelectModel { Code = "mm", Content = "millimetres" }
      };

      /// <summary>
      /// The smallest mass list, offering only kg and lb with the same codes as the other mass
      /// lists.
      /// </summary>
      public static List<SelectModel> WeightUnit = new()
      {
         new SelectModel { Code = "kg", Content = "kilograms" },
         new SelectModel { Code = "lb", Content = "pounds" }
      };

      /// <summary>
      /// Status names held as string constants. A const value is copied into each compiled caller,
      /// so changing one requires those callers to be rebuilt.
      /// </summary>
      public static class Statuses
      {
         public const string InProgress = "inProgress";

         public const string Pending = "pending";

         public const string Computed = "computed";
      }
   }
}

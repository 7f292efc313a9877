/*
 * Supplies fixed option lists for energy inputs: energy sources, several variants of usage units,
 * a water usage unit list, and a two-entry category list (field or processing facility). Each
 * entry pairs a Code string with a Content label, and every list keeps its declaration order,
 * which in DirectEnergyFactor is not code order (1221 follows 102, 127 follows 118). The lists are
 * public static fields built when the type is initialized and shared by every caller. A code has
 * meaning only within its own list, because the same code string maps to different units in
 * different lists.
 */
using System.Collections.Generic;
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Model;

namespace Zaldetor.Web.UI.Commons.Client.CFT.Misc;

/// <summary>
/// Code collisions to keep in mind: 35 and 36 mean MJ and kWh in DirectEnergyUsageUnit but litre
/// and gal in DirectEnergyUsageUnitWater, and 36 is gallon (imperial) in DirectEnergyUsageUnit2.
/// Codes 7 and 9 mean kg and tonne in both DirectEnergyUsageUnit2 and DirectEnergyUsageUnit3, while
/// ton and lb are 32 and 40 in the first and 25 and 27 in the second. Turning a stored code back
/// into a label therefore requires the list it was chosen from.
/// </summary>
public class EnergySelect
{
   // Property used for energy select.
   // Property used for direct energy factor.
   public static List<SelectModel> DirectEnergyFactor = new List<SelectModel>
   {
      new SelectModel { Code = "102", Content = "diesel (average biofuel blend)" },
      new SelectModel { Code = "1221", Content = "diesel (100% mineral diesel)" },
      new SelectModel { Code = "103", Content = "petrol (average biofuel blend)" },
      new SelectModel { Code = "1220", Content = "petrol (100% mineral petrol)" },
      new SelectModel { Code = "104", Content = "bioethanol" },
      new SelectModel { Code = "105", Content = "biodiesel ME" },
      new SelectModel { Code = "106", Content = "electricity (grid)" },
      new SelectModel { Code = "107", Content = "electricity (hydroelectric)" },
      new SelectModel { Code = "108", Content = "electricity (wind)" },
      new SelectModel { Code = "109", Content = "electricity (photo-voltaic)" },
      new SelectModel { Code = "110", Content = "wood pellets" },
      new SelectModel { Code = "111", Content = "fuel wood" },
      new SelectModel { Code = "112", Content = "coal (by weight)" },
      new SelectModel { Code = "113", Content = "gas (by weight)" },
      new SelectModel { Code = "114", Content = "oil (by volume)" },
      new SelectModel { Code = "115", Content = "gas (by volume)" },
      new SelectModel { Code = "116", Content = "coal (by energy)" },
      new SelectModel { Code = "117", Content = "gas (by energy)" },
      new SelectModel { Code = "118", Content = "oil (by energy)" },
      new SelectModel { Code = "127", Content = "biodiesel HVO" },
      new SelectModel { Code = "342", Content = "propane" },
      new SelectModel { Code = "343", Content = "CHP onsite (natural gas)" },
      new SelectModel { Code = "344", Content = "CHP onsite (biogas)" },
      new SelectModel { Code = "345", Content = "CHP export - electricity (natural gas)" },
      new SelectModel { Code = "346", Content = "CHP export - heat (natural gas)" },
      new SelectModel { Code = "347", Content = "CHP export - (biogas)" },
      new SelectModel { Code = "348", Content = "CHP import - electricity (natural gas)" },
      new SelectModel { Code = "349", Content = "CHP import - heat (natural gas)" },
      new SelectModel { Code = "350", Content = "CHP import (biogas)" }
   };

   // Property used for unit select.
   // Property used for direct energy usage unit.
   public static List<SelectModel> DirectEnergyUsageUnit = new List<SelectModel>
   {
      new SelectModel { Code = "35", Content = "MJ" },
      new SelectModel { Code = "36", Content = "kWh" },
      new SelectModel { Code = "37", Content = "thm" },
      new SelectModel { Code = "38", Content = "btu" }
   };

   // Property used for unit select.
   // Property used for direct energy usage unit for water
   public static List<SelectModel> DirectEnergyUsageUnitWater = new List<SelectModel>
   {
      new SelectModel { Code = "35", Content = "litre" },
      new SelectModel { Code = "36", Content = "gal" },
      new SelectModel { Code = "37", Content = "m3" },
      new SelectModel { Code = "38", Content = "gal (US)" }
   };

   // Property used for unit select.
   // Property used for direct energy usage unit.
   public static List<SelectModel> DirectEnergyUsageUnit2 = new List<SelectModel>
   {
      new SelectModel { Code = "7", Content = "kilograms" },
      new SelectModel { Code = "9", Content = "tonnes" },
      new SelectModel { Code = "15", Content = "litre" },
      new SelectModel { Code = "32", Content = "tons (US short)" },
      new SelectModel { Code = "36", Content = "gallon (imperial)" },
      new SelectModel { Code = "40", Content = "pounds" },
      new SelectModel { Code = "44", Content = "cubic metres" },
      new SelectModel { Code = "48", Content = "MJ" },
      new SelectModel { Code = "52", Content = "kWh" },
      new SelectModel { Code = "56", Content = "therm" },
      new SelectModel { Code = "60", Content = "btu" },
      new SelectModel { Code = "62", Content = "gallons (US)" },
      new SelectModel { Code = "68", Content = "acre inches" },
      new SelectModel { Code = "72", Content = "cubic centimetres" }
   };

   // Property used for unit select.
   // Property used for direct energy usage unit.
   public static List<SelectModel> DirectEnergyUsageUnit3 = new List<SelectModel>
   {
      new SelectModel { Code = "7", Content = "kg" },
      new SelectModel { Code = "9", Content = "tonne" },
      new SelectModel { Code = "25", Content = "ton" },
      new SelectModel { Code = "27", Content = "lb" }
   };

   // Property used for category select.
   // Property used for direct energy category.
   public static List<SelectModel> DirectEnergyCategory = new List<SelectModel>
   {
      new SelectModel { Code = "1", Content = "Field" },
      new SelectModel { Code = "2", Content = "Facility (processing)" }
   };
}

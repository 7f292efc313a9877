/*
 * Supplies fixed code-and-label option lists for rice inputs as public static fields that are
 * built once and shared by every caller.
 */
using Zaldetor.Web.UI.Commons.Client.CFT.Misc;
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Model;
using System.Collections.Generic;

namespace Zaldetor.Web.UI.Commons.Client.CFT.Rices
{
    public class RiceSelect
    {
        /// <summary>
        /// Uses the same four labels as the next list but numeric codes, so a stored code must be
        /// looked up in the list it came from.
        /// </summary>
        public static List<SelectModel> TimeUnderCultivation = new List<SelectModel>
        {
            new SelectModel{Code="45",Content="years"},
            new SelectModel{Code="46",Content="months"},
            new SelectModel{Code="47",Content="weeks"},
            new SelectModel{Code="48",Content="days"}
        };
       
        /// <summary>
        /// Keys those same labels by short unit codes instead.
        /// </summary>
        public static List<SelectModel> TimeUnderCultivationUnits = new List<SelectModel>
        {
            new SelectModel{Code="y",Content="years"},
            new SelectModel{Code="mo",Content="months"},
            new SelectModel{Code="wk",Content="weeks"},
            new SelectModel{Code="day",Content="days"}
        };
        /// <summary>
        /// Refers to the common residue-amount unit list itself rather than a copy, so a change to
        /// either list shows through both.
        /// </summary>
        public static List<SelectModel> PaddyCultivationTimeUnit = CFTCommon.ResidueAmountUnit;
        /// <summary>
        /// Codes 1 to 3 split the non-flooded case by how long it lasted; code 4 covers flooding.
        /// </summary>
        public static List<SelectModel> PaddyWaterPreseason = new List<SelectModel> {
            new SelectModel{Code="1",Content="Not flooded pre-season (for < 180 days)"},
            new SelectModel{Code="2",Content="Not flooded pre-season (for > 180 days)"},
            new SelectModel{Code="3",Content="Not flooded pre-season (for > 365 days)"},
            new SelectModel{Code="4",Content=" Flooded pre-season"},
        };
        public static List<SelectModel> PaddyWaterCultivation = new List<SelectModel>
        {
            new SelectModel{Code="1",Content="Upland"},
            new SelectModel{Code="2",Content="Continuously flooded"},
            new SelectModel{Code="3",Content="Intermittently flooded"},
            new SelectModel{Code="4",Content="Intermittently flooded - multiple aeration"},
            new SelectModel{Code="5",Content="Rainfed"},
            new SelectModel{Code="6",Content="Drought prone"},
            new SelectModel{Code="7",Content="Deep water"}
        };

    }
}

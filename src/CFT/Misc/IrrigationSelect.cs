/*
 * Supplies fixed option lists for irrigation forms, each a List of SelectModel pairing a Code with
 * display Content. The date fields reuse lists from CFTCommon by reference, so the start and end
 * pickers share list objects. Unit lists are kept per kind of quantity, and
 * IrrigationEventWaterAddedUnit gathers the depth and volume lists into one outer list. Static
 * initialisers run in textual order, and that grouping depends on it.
 */
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Model;
using System.Collections.Generic;

namespace Zaldetor.Web.UI.Commons.Client.CFT.Misc
{
    /// <summary>
    /// Only static members; an instance holds no state.
    /// </summary>
    public class IrrigationSelect
    {
        public IrrigationSelect() { }
        /// <summary>
        /// Start and end time both point at CFTCommon.DatePlantingTime, and the month and year
        /// pairs likewise share one list each, so these six fields refer to three list objects and
        /// a change through one member of a pair shows in the other.
        /// </summary>
        public static List<SelectModel> IrrigationDateStartTime = CFTCommon.DatePlantingTime;
        public static List<SelectModel> IrrigationDateStartMonth = CFTCommon.DatePlantingMonth;
        public static List<SelectModel> IrrigationDateStartYear = CFTCommon.ReportingYear;
        public static List<SelectModel> IrrigationDateEndTime = CFTCommon.DatePlantingTime;
        public static List<SelectModel> IrrigationDateEndMonth = CFTCommon.DatePlantingMonth;
        public static List<SelectModel> IrrigationDateEndYear = CFTCommon.ReportingYear;
        /// <summary>
        /// Code 1 asks for volume plus pumping depth and distance, while code 2 asks for volume
        /// alone, going by the labels.
        /// </summary>
        public static List<SelectModel> IrrigationCalculationType = new()
        {
            new SelectModel
            {
                Code = "1",
                Content = "Volume, pumping depth and distance"
            },
            new SelectModel
            {
                Code = "2",
                Content = " Volume only"
            },
        };
        public static List<SelectModel> IrrigationMethod = new()
        {
            new SelectModel
            {
                Code = "1",
                Content = "Pivot"
            },
            new SelectModel
            {
                Code = "2",
                Content = " Rain gun"
            },
            new SelectModel
            {
                Code = "3",
                Content = " Flooding"
            },
            new SelectModel
            {
                Code = "4",
                Content = " Drip"
            },
        };
        /// <summary>
        /// Water source codes run from 1 to 6 without gaps.
        /// </summary>
        public static List<SelectModel> IrrigationWaterSource = new()
        {
            new SelectModel
            {
                Code = "1",
                Content = "Natural lake/pond"
            },
            new SelectModel
            {
                Code = "2",
                Content = "Reservoir"
            },
            new SelectModel
            {
                Code = "3",
                Content = "River/stream/ditch"
            },
            new SelectModel
            {
                Code = "4",
                Content = "On farm Storage pond/reservoir/tank"
            },
            new SelectModel
            {
                Code = "5",
                Content = "Borehole/well"
            },
            new SelectModel
            {
                Code = "6",
                Content = "Main supply"
            },
        };

        public static List<SelectModel> IrrigationPowerSource = new()
        {
            new SelectModel
            {
                Code = "1",
                Content = "Electric"
            },
            new SelectModel
            {
                Code = "2",
                Content = "Diesel (average biofuel blend)"
            },
            new SelectModel
            {
                Code = "3",
                Content = "Diesel (100% mineral diesel)"
            },
            new SelectModel
            {
                Code = "4",
                Content = "Gravity"
            },
        };
        /// <summary>
        /// The pumping and distance unit lists share the codes m, cm, in, ft and mm with the same
        /// labels; only distance adds km and mi, so a code common to both means the same unit in
        /// either.
        /// </summary>
        public static List<SelectModel> IrrigationPumpingUnit = new()
        {
            new SelectModel
            {
                Code = "m",
                Content = "metres",
            },
            new SelectModel
            {
                Code = "cm",
                Content = "centimetres",
            },
            new SelectModel
            {
                Code = "in",
                Content = "inches",
            },
            new SelectModel
            {
                Code = "ft",
                Content = "feet",
            },
            new SelectModel
            {
                Code = "mm",
                Content = "millimetres",
            },
        };
        public static List<SelectModel> IrrigationDistanceUnit = new()
        {
            new SelectModel
            {
                Code = "m",
                Content = "metres",
            },
            new SelectModel
            {
                Code = "km",
                Content = "kilometres",
            },
            new SelectModel
            {
                Code = "cm",
                Content = "centimetres",
            },
            new SelectModel
            {
                Code = "mi",
                Content = "miles",
            },
            new SelectModel
            {
                Code = "in",
                Content = "inches",
            },
            new SelectModel
            {
                Code = "ft",
                Content = "feet",
            },
            new SelectModel
            {
                Code = "mm",
                Content = "millimetres",
            },
        };

        /// <summary>
        /// Water-added units are split by kind: Depth holds length units and Volume holds volume
        /// units, with codes such as m3 and acre-in as plain strings.
        /// </summary>
        public static List<SelectModel> Depth = new()
        {
            new SelectModel
            {
                Code = "in",
                Content = "inches",
            },
            new SelectModel
            {
                Code = "mm",
                Content = "millimetres",
            },
        };
        public static List<SelectModel> Volume = new()
        {
            new SelectModel
            {
                Code = "litre",
                Content = "litres",
            },
            new SelectModel
            {
                Code = "m3",
                Content = "cubic metres",
            },
            new SelectModel
            {
                Code = "acre-in",
                Content = "acre inches",
            },
        };
        /// <summary>
        /// Holds the Depth and Volume list objects themselves, depth at position 0 and volume at 1.
        /// Static initialisers run top to bottom, so Depth and Volume must stay declared above this
        /// field; moved below it, they would still be null when this list is built and it would
        /// hold two nulls.
        /// </summary>
        public static List<List<SelectModel>> IrrigationEventWaterAddedUnit = new()
        {
            Depth,
            Volume
        };

        /// <summary>
        /// The codes True and False match the text that bool.ToString() produces and bool.Parse
        /// accepts, so a selected code converts straight to a bool.
        /// </summary>
        public static List<SelectModel> IrrigationEventHasSourcePump = new()
        {
            new SelectModel
            {
                Code = "True",
                Content = "Yes"
            },
            new SelectModel
            {
                Code = "False",
                Content = "No"
            },
        };
        /// <summary>
        /// The same two entries in a separate list object, so this field and
        /// IrrigationEventHasSourcePump can be changed independently.
        /// </summary>
        public static List<SelectModel> IrrigationEventHasSourcePump_1 = new()
        {
            new SelectModel
            {
                Code = "True",
                Content = "Yes"
            },
            new SelectModel
            {
                Code = "False",
                Content = "No"
            },
        };
    }
}

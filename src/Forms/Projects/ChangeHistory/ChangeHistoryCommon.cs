/*
 * Provides the leaf comparers that the section-level change-history code calls for each field
 * pair. Each builds a PDRPChangedProperty holding both values as text plus the path, then chooses
 * an action. A move from "empty" to a value is "added", a move from a value to "empty" is
 * "deleted", and any other difference is "edited". Each type has its own empty marker: null or ""
 * for strings, 0 for int and long dates, null or 0 for doubles, false for bools, and 2 for the
 * int-coded booleans. The record is appended to the shared list only when an action was chosen.
 */
using Zaldetor.Model.Projects.PDRP;
using Zaldetor.CosmosDB.Extensions;
using Microsoft.AspNetCore.Components.Forms;

namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.ChangeHistory
{
    public class ChangeHistoryCommon
    {
        /// <summary>
        /// Both values are stored as given, and a null path becomes "".
        /// </summary>
        public static void GetChangedProperty(List<PDRPChangedProperty> modelList, string newValue, string oldValue, string parameterName)
        {
            var PropertyChange = new PDRPChangedProperty();
            PropertyChange.OldValue = oldValue;
            PropertyChange.NewValue = newValue;
            PropertyChange.ParameterName = parameterName ?? string.Empty;

            // Examples: "" to "5" is added, "5" to null is deleted, "5" to "6" is edited, and "5"
            // to "5" leaves Action unset.
            if (string.IsNullOrEmpty(oldValue) && !string.IsNullOrEmpty(newValue))
            {
                //Added
                PropertyChange.Action = "added";
            }
            else if (string.IsNullOrEmpty(newValue) && !string.IsNullOrEmpty(oldValue))
            {
                //Deleted
                PropertyChange.Action = "deleted";
            }
            else if (oldValue != newValue)
            {
                PropertyChange.Action = "edited";
            }
            // Equal values set no action, so no record is appended for them.
            if (!string.IsNullOrEmpty(PropertyChange.Action))
            {
                modelList.Add(PropertyChange);
            }
        }

        /// <summary>
        /// File variant: a newly picked IBrowserFile counts as a new value even when newValue is
        /// empty.
        /// </summary>
        public static void GetChangedPropertyForFile(List<PDRPChangedProperty> modelList, IBrowserFile file, string newValue, string oldValue, string parameterName)
        {
            var PropertyChange = new PDRPChangedProperty();
            PropertyChange.OldValue = oldValue;
            PropertyChange.NewValue = newValue;
            PropertyChange.ParameterName = parameterName ?? string.Empty;
            // Only three cases record anything: a file picked while an old value exists (edited),
            // no old value with either a file or a new value (added), and an old value with
            // neither a file nor a new value (deleted).
            if (file != null && !string.IsNullOrEmpty(oldValue))
            {
                PropertyChange.Action = "edited";
            }
            else if (string.IsNullOrEmpty(oldValue))
            {
                if (file != null || !string.IsNullOrEmpty(newValue))
                    PropertyChange.Action = "added";
            }
            else if (string.IsNullOrEmpty(newValue) && file == null)
            {
                PropertyChange.Action = "deleted";
            }

            if (!string.IsNullOrEmpty(PropertyChange.Action))
            {
                modelList.Add(PropertyChange);
            }
        }

        /// <summary>
        /// Values are stored with int.ToString, and zero counts as unset.
        /// </summary>
        public static void GetChangedPropertyForInt(List<PDRPChangedProperty> modelList, int newValue, int oldValue, string parameterName)
        {
            var PropertyChange = new PDRPChangedProperty();

            PropertyChange.OldValue = oldValue.ToString();
            PropertyChange.NewValue = newValue.ToString();
            PropertyChange.ParameterName = parameterName ?? string.Empty;

            if (oldValue == 0 && newValue != 0)
            {
                //Added
                PropertyChange.Action = "added";
            }
            else if (newValue == 0 && oldValue != 0)
            {
                //Deleted
                PropertyChange.Action = "deleted";
            }
            else if (oldValue != newValue)
            {
                PropertyChange.Action = "edited";
            }
            if (!string.IsNullOrEmpty(PropertyChange.Action))
            {
                modelList.Add(PropertyChange);
            }
        }

        public static void GetChangedPropertyForDouble(List<PDRPChangedProperty> modelList, double? newValue, double? oldValue, string parameterName)
        {
            // Both null means nothing to compare, so the method returns before building a record.
            if (!oldValue.HasValue && !newValue.HasValue)
            {
                //No need to save to change history if there's no values
                return;
            }
            // Nullable ToString yields "" for a missing value, so a null side is stored as an
            // empty string.
            var PropertyChange = new PDRPChangedProperty
            {
                OldValue = oldValue.ToString() ?? string.Empty,
                NewValue = newValue.ToString() ?? string.Empty,
                ParameterName = parameterName ?? string.Empty
            };

            // Null and 0 both count as empty on the old side. Examples: 0 to 2.5 is added, 2.5 to
            // null is deleted, 1 to 2 is edited, and 0 to 0 records nothing.
            if ((!oldValue.HasValue || oldValue == 0) && newValue.HasValue && newValue != 0)
            {
                //Added
                PropertyChange.Action = "added";
            }
            else if (!newValue.HasValue || (newValue == 0 && oldValue != 0))
            {
                //Deleted
                PropertyChange.Action = "deleted";
            }
            else if (oldValue != newValue)
            {
                PropertyChange.Action = "edited";
            }

            if (!string.IsNullOrEmpty(PropertyChange.Action))
            {
                modelList.Add(PropertyChange);
            }
        }

        /// <summary>
        /// false is the default: false to true is added, while true to false is reported as edited,
        /// never as deleted.
        /// </summary>
        public static void GetChangedPropertyForBool(List<PDRPChangedProperty> modelList, bool newValue, bool oldValue, string parameterName)
        {
            var PropertyChange = new PDRPChangedProperty();
            PropertyChange.OldValue = oldValue.ToString();
            PropertyChange.NewValue = newValue.ToString();
            PropertyChange.ParameterName = parameterName ?? string.Empty;
            if (!oldValue && newValue != false)
            {
                //Added
                PropertyChange.Action = "added";
            }
            else if (oldValue != newValue)
            {
                PropertyChange.Action = "edited";
            }
            if (!string.IsNullOrEmpty(PropertyChange.Action))
            {
                modelList.Add(PropertyChange);
            }
        }

        /// <summary>
        /// The long values are shown via the ToDateString extension, and 0 marks an unset date.
        /// </summary>
        public static void GetChangedPropertyForDate(List<PDRPChangedProperty> modelList, long newValue, long oldValue, string parameterName)
        {
            var PropertyChange = new PDRPChangedProperty();
            PropertyChange.OldValue = oldValue.ToDateString();
            PropertyChange.NewValue = newValue.ToDateString();
            PropertyChange.ParameterName = parameterName ?? string.Empty;

            if (oldValue == 0 && newValue != 0)
            {
                //Added
                PropertyChange.Action = "added";
            }
            else if (newValue == 0 && oldValue != 0)
            {
                //Deleted
                PropertyChange.Action = "deleted";
            }
            else if (oldValue != newValue)
            {
                PropertyChange.Action = "edited";
            }

            if (!string.IsNullOrEmpty(PropertyChange.Action))
            {
                modelList.Add(PropertyChange);
            }
        }

        /// <summary>
        /// Int-coded boolean where 2 is the empty marker: 2 to 1 is added (shown as "" to "True"),
        /// 0 to 2 is deleted, and 0 to 1 is edited.
        /// </summary>
        public static void GetChangedPropertyForIntBool(List<PDRPChangedProperty> modelList, int? newValue, int? oldValue, string parameterName)
        {
            var PropertyChange = new PDRPChangedProperty();
            PropertyChange.OldValue = GetIntBoolValue(oldValue);
            PropertyChange.NewValue = GetIntBoolValue(newValue);
            PropertyChange.ParameterName = parameterName ?? string.Empty;
            if (oldValue == 2 && newValue != 2)
            {
                //Added
                PropertyChange.Action = "added";
            }
            else if (newValue == 2 && oldValue != 2)
            {
                PropertyChange.Action = "deleted";
            }
            else if (oldValue != newValue)
            {
                PropertyChange.Action = "edited";
            }
            if (!string.IsNullOrEmpty(PropertyChange.Action))
            {
                modelList.Add(PropertyChange);
            }
        }
        /// <summary>
        /// Maps 0 to "False" and 1 to "True". Null, 2 and any other number all render as an empty
        /// string.
        /// </summary>
        private static string GetIntBoolValue(int? value)
        {
            if (value.HasValue)
            {
                switch (value.Value)
                {
                    case 2:
                        return string.Empty;
                    case 0:
                        return "False";
                    case 1:
                        return "True";
                    default:
                        return string.Empty;
                }
            }
            return string.Empty;
        }
    }
}

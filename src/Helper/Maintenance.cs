/*
 * Supplies the filter choices for a maintenance list: three static key strings and a method that
 * returns a dropdown list with one option per key.
 */
using Zaldetor.Web.UI.Shared.Model;
using System.Collections.Generic;

namespace Zaldetor.Web.UI.Commons.Client.Helper
{
    public static class Maintenance
    {
        public static string TitleDescription = "titledescription";
        public static string Engineername = "engineername";
        public static string RecordedDaterange = "recordeddaterange";

        public static List<DropdownOptionViewModel> GetMaintenanceFilter()
        {
            // A new list is built on each call, so a caller that edits it leaves other callers
            // unaffected. The Key literals here must stay equal to the fields above.
            return new List<DropdownOptionViewModel>()
            {
                new DropdownOptionViewModel { Key = "titledescription", Text = "Filter by title and description"},
                new DropdownOptionViewModel { Key = "engineername", Text = "Filter by engineer name" },
                new DropdownOptionViewModel { Key = "recordeddaterange", Text = "Filter by recorded date range"}
            };
        }
    }
}

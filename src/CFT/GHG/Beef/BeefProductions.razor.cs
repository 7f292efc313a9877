/*
 * Holds the parameters for a beef production form component and maps numeric option codes to
 * display text. Five lookup delegates each search one static BeefSelect list, returning the
 * matching option's Content, or empty text for codes of zero or below or with no match. The
 * end-year handler corrects the model's end year against its reporting year.
 */
using Zaldetor.Web.UI.Commons.Client.CFT.Models.Beefs;
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Model;
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace Zaldetor.Web.UI.Commons.Client.CFT.GHG.Beef
{
    public partial class BeefProductions
    {
        /// <summary>
        /// Defaults to a new model so the end-year handler has an instance to read when no value is
        /// passed in.
        /// </summary>
        [Parameter]
        public BeefProductionFormModel BeefProduction { get; set; } = new BeefProductionFormModel();

        [Parameter]
        public bool IsEditable { get; set; } = true;

        [Parameter]
        public string YearOption { get; set; } = string.Empty;

        [Parameter]
        public long CommencementDate { get; set; }

        /// <summary>
        /// Codes are compared as strings, so 3 matches an option whose Code is "3".
        /// </summary>
        private Func<int, string> system = p =>
        {
            if (p <= 0)
            {
                return string.Empty;
            }

            // The first matching option is used; no match yields empty text rather than null.
            return CFT.Beefs.BeefSelect.ProductionSystem.Where(c => c.Code == p.ToString()).FirstOrDefault()?.Content ?? string.Empty;
        };

        private Func<int, string> startMonth = p =>
        {
            if (p <= 0)
            {
                return string.Empty;
            }

            return CFT.Beefs.BeefSelect.DateStartMonth.Where(c => c.Code == p.ToString()).FirstOrDefault()?.Content ?? string.Empty;
        };

        private Func<int, string> startYear = p =>
        {
            if (p <= 0)
            {
                return string.Empty;
            }

            return CFT.Beefs.BeefSelect.DateStartYear.Where(c => c.Code == p.ToString()).FirstOrDefault()?.Content ?? string.Empty;
        };

        private Func<int, string> endMonth = p =>
        {
            if (p <= 0)
            {
                return string.Empty;
            }

            return CFT.Beefs.BeefSelect.DateEndMonth.Where(c => c.Code == p.ToString()).FirstOrDefault()?.Content ?? string.Empty;
        };

        private Func<int, string> endYear = p =>
        {
            if (p <= 0)
            {
                return string.Empty;
            }

            return CFT.Beefs.BeefSelect.DateEndYear.Where(c => c.Code == p.ToString()).FirstOrDefault()?.Content ?? string.Empty;
        };

        /// <summary>
        /// An end year below the reporting year is replaced with the current calendar year; an
        /// equal or later end year is left unchanged.
        /// </summary>
        private void OnDateEndYearValueChanged()
        {
            if (BeefProduction.date_end_year < BeefProduction.reporting_year)
            {
                BeefProduction.date_end_year = DateTime.Now.Year;
            }
        }
    }
}

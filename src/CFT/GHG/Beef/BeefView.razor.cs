/*
 * Holds the form reference, display flags and current tab number for a beef product component,
 * plus an enum naming its eight tabs.
 */
using Microsoft.AspNetCore.Components;
using MudBlazor;
using Zaldetor.Web.UI.Commons.Client.CFT.GHG.Shared;

namespace Zaldetor.Web.UI.Commons.Client.CFT.GHG.Beef
{
    /// <summary>
    /// Beef product View
    /// </summary>
    public partial class BeefView : CommonDialogComponent
    {
        /// <summary>
        /// null! only silences the nullable warning, so reading this before it is assigned gives
        /// null.
        /// </summary>
        private MudForm formApplicant = null!;
        private bool IsDryMatter = false;
        private bool IsAverageFeed = false;
        private int tabIndex;
        private bool IsShowNPKError = false;
        bool isOpenPopover = false;

        /// <summary>
        /// Members take values in declaration order, from General = 0 to TransportStatic = 7.
        /// </summary>
        public enum Tab { General, BeefProduction, Herd, Grazing, Feed, ManureMgt, EnergyStatic, TransportStatic }
    }
}

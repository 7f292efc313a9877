/*
 * Card for one dairy quantification that lists its field names and shows net CO2e. That value is
 * the sum of total_CO2e over DairyResult.total_emissions, turned from kilograms into tonnes and
 * rounded to 2 places. EDIT or VIEW calls PrepareAsync on the drawer, then flips viewDairyEdit,
 * which is bound to the drawer's Open. Changes made in the drawer come back through
 * OnActiveDairyChange.
 */
using Zaldetor.Model.CFT.Dairys;
using Zaldetor.Model.Projects.PDRP;
using Zaldetor.Web.UI.Commons.Client.Helper;
using Zaldetor.Web.UI.Commons.Client.Shared.Misc;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Zaldetor.Web.UI.Commons.Client.Units;
using Zaldetor.Web.UI.Shared.Constants;

namespace Zaldetor.Web.UI.Commons.Client.Shared.CreditClaims.GHG.Dairy
{
    public partial class DairyQuantification
    {
        private DairyGhgDrawer DairyViewEdit;

        private bool viewDairyEdit;

        [Inject]
        private NavigationManager NavigationManager { get; set; }

        [Parameter]
        public int Index { get; set; }

        [Parameter]
        public EventCallback<DairyGhg> OnActiveChange { get; set; }

        [Parameter]
        public EventCallback OnCloseDrawerEvent { get; set; }

        [Parameter]
        public bool UseDefaultBaseUri { get; set; }

        [Parameter]
        public ProjectDesignReviewPlan ProjectDesignReviewPlan { get; set; } = new ProjectDesignReviewPlan();

        [Parameter]
        public string BackTitle { get; set; } = string.Empty;

        [Parameter]
        public string BaseComponent { get; set; } = string.Empty;

        [Parameter]
        public DairyGhg DairyGhg { get; set; } = new DairyGhg();

        [Parameter]
        public bool IsEditable { get; set; } = true;

        [Parameter]
        public string YearOption { get; set; } = string.Empty;

        private async void OnActiveDairyChange(DairyGhg dairyGhg)
        {
            // Replacing the card's copy first makes the net total use the changed results when the
            // card renders again.
            DairyGhg = dairyGhg;
            await OnActiveChange.InvokeAsync(DairyGhg);
        }
    }
}

/*
 * Wrapper component that holds the beef GHG record for one claim entry and a reference to a
 * BeefGhgDrawer. When the active record changes, OnActiveBeefChange stores it and forwards it to
 * the parent through OnActiveChange.
 */
using Zaldetor.Model.CFT.Beefs;
using Zaldetor.Model.Projects.PDRP;
using Zaldetor.Web.UI.Commons.Client.Helper;
using Zaldetor.Web.UI.Shared.Constants;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace Zaldetor.Web.UI.Commons.Client.Shared.CreditClaims.GHG.Beef
{
    public partial class BeefQuantification
    {
        [Parameter] public int Index { get; set; }
        [Parameter] public string BackTitle { get; set; } = string.Empty;
        [Parameter] public bool IsEditable { get; set; } = true;
        [Parameter] public string BaseComponent { get; set; } = string.Empty;
        [Parameter] public string YearOption { get; set; } = string.Empty;
        [Parameter] public ProjectDesignReviewPlan ProjectDesignReviewPlan { get; set; } = new ProjectDesignReviewPlan();
        [Parameter] public BeefGhg BeefGhg { get; set; } = new BeefGhg();
        [Parameter] public EventCallback<BeefGhg> OnActiveChange { get; set; }
        [Parameter] public EventCallback OnCloseDrawerEvent { get; set; }
        [Parameter] public bool UseDefaultBaseUri { get; set; }

        /// <summary>
        /// Reference to the child drawer, used to call its PrepareAsync from this component.
        /// </summary>
        private BeefGhgDrawer BeefViewEdit;
        private bool viewBeefEdit;

        /// <summary>
        /// Stores the record before notifying, so this component and its parent hold the same
        /// instance.
        /// </summary>
        private async void OnActiveBeefChange(BeefGhg beefGhg)
        {
            BeefGhg = beefGhg;
            await OnActiveChange.InvokeAsync(BeefGhg);
        }
        [Inject] private NavigationManager NavigationManager { get; set; }
    }
}

/*
 * Blazor component that receives the plan, year, title and selected rice record from its parent
 * and holds a reference to a RiceGhgDrawer. When the active rice record changes, it stores the new
 * record in its own RiceGhg parameter and then passes it on to the parent through OnActiveChange.
 */
using Zaldetor.Model.CFT.Rices;
using Zaldetor.Model.Projects.PDRP;
using Microsoft.AspNetCore.Components;

namespace Zaldetor.Web.UI.Commons.Client.Shared.CreditClaims.GHG.Rice
{
    public partial class RiceQuantification : ComponentBase
    {
        [Parameter] public int Index { get; set; }
        [Parameter] public EventCallback<RiceGhg> OnActiveChange { get; set; }
        [Parameter] public EventCallback OnCloseDrawerEvent { get; set; }
        [Parameter] public bool UseDefaultBaseUri { get; set; }
        #region " Private Event Handler"
        /// <summary>
        /// The record is stored before the callback is raised, so RiceGhg already holds the new
        /// selection when the parent reacts.
        /// </summary>
        private async void OnActiveRiceChange(RiceGhg riceGhg)
        {
            RiceGhg = riceGhg;
            await OnActiveChange.InvokeAsync(RiceGhg);
        }
        [Inject]
        private NavigationManager NavigationManager { get; set; }

        [Parameter]
        public ProjectDesignReviewPlan? ProjectDesignReviewPlan { get; set; } = new();
        [Parameter]
        public string YearOption { get; set; } = string.Empty;
        [Parameter]
        public string BackTitle { get; set; } = string.Empty;
        [Parameter]
        public RiceGhg RiceGhg { get; set; } = new();
        [Parameter]
        public string BaseComponent { get; set; } = string.Empty;
        [Parameter]
        public bool IsEditable { get; set; } = true;

        /// <summary>
        /// Reference to the drawer component, whose PrepareAsync opens it with a record or in
        /// create mode.
        /// </summary>
        RiceGhgDrawer RiceViewEdit;
        #endregion


        private bool viewRiceEdit;
    }
}

/*
 * Wraps one livestock GHG entry of a project review plan. The parent supplies the entry, plan,
 * index and base-address option. When the active livestock record changes, the handler first saves
 * the new record in the local parameter. It then passes the record to the parent through
 * OnActiveChange.
 */
using Zaldetor.Model.CFT.OtherLivestock;
using Zaldetor.Model.Projects.PDRP;
using Zaldetor.Web.UI.Commons.Client.Helper;
using Zaldetor.Web.UI.Commons.Client.Units;
using Zaldetor.Web.UI.Shared.Constants;
using Microsoft.AspNetCore.Components;

namespace Zaldetor.Web.UI.Commons.Client.Shared.CreditClaims.GHG.Livestock
{
    public partial class LivestockQuantification : ComponentBase
    {
        [Parameter]
        public int Index { get; set; }

        [Parameter]
        public EventCallback<OtherLivestockGhg> OnActiveChange { get; set; }

        [Parameter]
        public bool UseDefaultBaseUri { get; set; }

        /// <summary>
        /// This is async void, so the caller cannot await it. An exception from the parent callback
        /// is not returned to the code that raised this handler.
        /// </summary>
        async void OnActiveOtherLivestockChange(OtherLivestockGhg livestockGhg)
        {
            OtherLivestockGhg = livestockGhg;
            await OnActiveChange.InvokeAsync(OtherLivestockGhg);
        }

        [Parameter]
        public ProjectDesignReviewPlan ProjectDesignReviewPlan { get; set; } = new ProjectDesignReviewPlan();
        [Parameter]
        public string BaseComponent { get; set; } = string.Empty;
        [Parameter]
        public OtherLivestockGhg OtherLivestockGhg { get; set; } = new OtherLivestockGhg();
        [Parameter]
        public bool IsEditable { get; set; } = true;

        private LivestockGhgDrawer OtherLivestockViewEdit;
        private bool viewOtherLivestockEdit;
    }
}

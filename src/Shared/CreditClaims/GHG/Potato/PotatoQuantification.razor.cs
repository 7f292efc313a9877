/*
 * Code-behind for a Blazor component that holds its parent-supplied parameters and tracks which
 * potato GHG entry is active. When a new entry is chosen, it replaces PotatoGhg and then reports
 * the same instance to the parent through OnActiveChange.
 */
using Zaldetor.Model.CFT.Potatos;
using Zaldetor.Model.Projects.PDRP;
using Zaldetor.Web.UI.Commons.Client.Helper;
using Zaldetor.Web.UI.Commons.Client.Shared.Misc;
using Zaldetor.Web.UI.Shared.Constants;
using Microsoft.AspNetCore.Components;
using static Zaldetor.Web.UI.Commons.Client.Units.WeightUnits;

namespace Zaldetor.Web.UI.Commons.Client.Shared.CreditClaims.GHG.Potato
{
    public partial class PotatoQuantification
    {
        [Parameter] public int Index { get; set; }
        [Parameter] public EventCallback<PotatoGhg> OnActiveChange { get; set; }
        [Parameter] public EventCallback OnCloseDrawerEvent { get; set; }
        [Parameter] public bool UseDefaultBaseUri { get; set; }

        /// <summary>
        /// Assigns the entry first so the parent is notified with the value this component now
        /// holds.
        /// </summary>
        private async void OnActivePotatoChange(PotatoGhg potatoGhg)
        {
            PotatoGhg = potatoGhg;
            await OnActiveChange.InvokeAsync(PotatoGhg);
        }


        private PotatoGhgDrawer PotatoViewEdit;
        [Parameter] public ProjectDesignReviewPlan ProjectDesignReviewPlan { get; set; } = new();
        [Parameter] public string YearOption { get; set; } = string.Empty;
        [Parameter] public string BackTitle { get; set; } = string.Empty;
        /// <summary>
        /// Defaults to a new instance, so the component has a non-null entry before the parent
        /// passes one.
        /// </summary>
        [Parameter] public PotatoGhg PotatoGhg { get; set; } = new();
        [Parameter] public string BaseComponent { get; set; } = string.Empty;
        [Parameter] public bool IsEditable { get; set; } = true;
        private bool viewPotatoEdit = false;
    }
}

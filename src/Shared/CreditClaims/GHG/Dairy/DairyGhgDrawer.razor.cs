/*
 * Side drawer for viewing or editing one dairy quantification. A card calls PrepareAsync through a
 * component reference. That call builds the return address, loads the given record or a blank one,
 * rewrites the page address and opens the drawer. The drawer body only renders when IsViewDrawer
 * is true. Computing results and submitting the form both hand the current DairyGhg back through
 * OnChange, and the close handlers pass baseURI to OnCloseDrawer.
 */
using Zaldetor.Model.CFT.Dairys;
using Zaldetor.Model.Projects.PDRP;
using Zaldetor.Web.UI.Commons.Client.CFT.BaseComponents;
using Zaldetor.Web.UI.Commons.Client.CFT.GHG.Dairy;
using Zaldetor.Web.UI.Commons.Client.CFT.GHG.Results;
using Zaldetor.Web.UI.Commons.Client.CFT.Models.Dairys;
using Zaldetor.Web.UI.Commons.Client.Helper;
using Zaldetor.Web.UI.Commons.Client.Shared.Misc.BackDrawer;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Zaldetor.Web.UI.Commons.Client.Shared.CreditClaims.GHG.Dairy
{
    public partial class DairyGhgDrawer : CFTBaseComponent
    {
        [Parameter]
        public bool IsViewDrawer { get; set; }

        [Parameter]
        public DairyGhg DairyGhg { get; set; } = new DairyGhg();

        [Parameter]
        public EventCallback<DairyGhg> OnChange { get; set; }

        [Parameter]
        public bool IsEditable { get; set; } = true;

        [Parameter]
        public string YearOption { get; set; } = string.Empty;

        [Parameter]
        public FormAction FormAction { get; set; }

        [Parameter]
        public ProjectDesignReviewPlan ProjectDesignReviewPlan { get; set; } = new ProjectDesignReviewPlan();

        /// <summary>
        /// Set by the result view through its OnShowResult callback.
        /// </summary>
        private bool IsShow = true;

        private DairyDataFormModel DairyData = new DairyDataFormModel();

        /// <summary>
        /// Address the drawer returns to when closed; the record id or "create" is added after it
        /// when opening.
        /// </summary>
        private string baseURI = string.Empty;

        public async Task PrepareAsync(bool isViewDrawer, string backTitle, DairyGhg dairyGhg, string uri, string? ghgId = null, bool useDefaultBaseUri = false)
        {
            await JSRuntime.InvokeAsync<string>("disableOutsideDrawerClick", "");
            BackTitle = backTitle;
            IsViewDrawer = isViewDrawer;
            if (useDefaultBaseUri)
                baseURI = uri;
            else
            {
                // Keeps everything up to and including the project id, then appends uri. For a
                // current address of base + "projects/P1/claims" and uri "dairy", this gives base
                // + "projects/P1/dairy", and the next step strips base to leave
                // "projects/P1/dairy". If the id is not in the address, the whole current address
                // is kept.
                baseURI = NavigationManager.Uri.Split(ProjectDesignReviewPlan.Id).FirstOrDefault() + ProjectDesignReviewPlan.Id + "/" + uri;
                if (baseURI.Contains(NavigationManager.BaseUri, StringComparison.OrdinalIgnoreCase))
                    baseURI = baseURI.Replace(NavigationManager.BaseUri, string.Empty);
            }

            Open = true;
            if (dairyGhg != null)
            {
                DairyGhg = dairyGhg;
                DairyData = new DairyDataFormModel(DairyGhg.DairyData);
                // Points the page address at this record; a null ghgId leaves it ending in a
                // slash.
                ChangeUrl(baseURI + "/" + ghgId);
            }
            else
            {
                DairyGhg = new DairyGhg();
                DairyData = new DairyDataFormModel();
                ChangeUrl(baseURI + "/create");
            }

            StateHasChanged();
        }

        private async Task OnComputeResult()
        {
            await OnChange.InvokeAsync(DairyGhg);
        }

        private async Task OnSubmit()
        {
            await OnChange.InvokeAsync(DairyGhg);
        }

        private void OnShowResult(bool value)
        {
            IsShow = value;
        }
    }
}

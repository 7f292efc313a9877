/*
 * Code-behind for a drawer that views, creates or edits one livestock GHG record. PrepareAsync
 * must run before the drawer shows anything. It blocks closing on outside clicks, works out a base
 * address relative to the site, picks the record and its form model, and changes the address to
 * that record or to "create". Computing and submitting both hand the current record to the parent
 * through OnChange.
 */
using Zaldetor.Model.CFT.OtherLivestock;
using Zaldetor.Model.Projects.PDRP;
using Zaldetor.Web.UI.Commons.Client.CFT.BaseComponents;
using Zaldetor.Web.UI.Commons.Client.CFT.Models.Livestocks;
using Zaldetor.Web.UI.Commons.Client.Helper;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
namespace Zaldetor.Web.UI.Commons.Client.Shared.CreditClaims.GHG.Livestock
{
    public partial class LivestockGhgDrawer : CFTBaseComponent
    {
        [Parameter]
        public bool IsViewDrawer { get; set; }

        [Parameter]
        public bool IsEditable { get; set; } = true;

        [Parameter]
        public ProjectDesignReviewPlan ProjectDesignReviewPlan { get; set; } = new ProjectDesignReviewPlan();
        [Parameter]
        public OtherLivestockGhg LivestockGhg { get; set; } = new OtherLivestockGhg();
        [Parameter]
        public EventCallback<OtherLivestockGhg> OnChange { get; set; }
        [Parameter]
        public FormAction FormAction { get; set; }

        /// <summary>
        /// Whether the result section is visible. Only OnShowResult changes it.
        /// </summary>
        private bool IsShow = true;
        private LivestockDataFormModel LivestockData = new LivestockDataFormModel();
        private string baseURI = string.Empty;


        private async Task OnComputeResult()
        {
            // Passes the same record object to the parent as OnSubmit does. The parent sees any
            // edits made to it in place.
            await OnChange.InvokeAsync(LivestockGhg);
        }

        private async Task OnSubmit()
        {
            await OnChange.InvokeAsync(LivestockGhg);
        }

        public async Task PrepareAsync(bool isViewDrawer, OtherLivestockGhg livestockGhg, string uri, string ghgId = null, bool useDefaultBaseUri = false)
        {
            await JSRuntime.InvokeAsync<string>("disableOutsideDrawerClick", string.Empty);
            IsViewDrawer = isViewDrawer;

            // When the flag is set, the caller's uri is used as given.
            if (useDefaultBaseUri == true)
            {
                baseURI = uri;
            }
            else
            {
                // This keeps the current address up to the first occurrence of the plan id, then
                // adds the id and uri. For example, "{base}plans/abc/claims" with id "abc" and uri
                // "livestock" gives "{base}plans/abc/livestock". Removing the site base below
                // leaves "plans/abc/livestock".
                baseURI = NavigationManager.Uri.Split(ProjectDesignReviewPlan.Id).FirstOrDefault() + ProjectDesignReviewPlan.Id + "/" + uri;
                if (baseURI.Contains(NavigationManager.BaseUri, StringComparison.OrdinalIgnoreCase))
                {
                    baseURI = baseURI.Replace(NavigationManager.BaseUri, string.Empty);
                }
            }


            Open = true;
            // An existing record takes the address that ends in ghgId. A null record is replaced
            // with a new empty one under "/create".
            if (livestockGhg != null)
            {
                LivestockGhg = livestockGhg;
                LivestockData = new LivestockDataFormModel(LivestockGhg.OtherLivestockData);
                ChangeUrl(baseURI + "/" + ghgId);
            }
            else
            {
                LivestockGhg = new OtherLivestockGhg();
                LivestockData = new LivestockDataFormModel();
                ChangeUrl(baseURI + "/create");
            }

            StateHasChanged();
        }

        private void OnShowResult(bool value)
        {
            IsShow = value;
        }
    }
}

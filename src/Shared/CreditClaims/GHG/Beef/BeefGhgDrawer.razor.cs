/*
 * Drawer component for viewing, creating or editing one beef GHG record. A parent calls
 * PrepareAsync to open the drawer: it builds the browser path, loads the record (or a blank one
 * for creation), copies its beef data into a form model and changes the URL. Both compute and
 * submit hand the current BeefGhg back through OnChange, so the parent always receives the same
 * instance the drawer edits.
 */
using Zaldetor.Model.CFT.Beefs;
using Zaldetor.Model.Projects.PDRP;
using Zaldetor.Web.UI.Commons.Client.CFT.BaseComponents;
using Zaldetor.Web.UI.Commons.Client.CFT.Models.Beefs;
using Zaldetor.Web.UI.Commons.Client.Helper;
using Zaldetor.Web.UI.Commons.Client.Shared.Misc.BackDrawer;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Zaldetor.Web.UI.Commons.Client.Shared.CreditClaims.GHG.Beef
{
    public partial class BeefGhgDrawer : CFTBaseComponent
    {
        /// <summary>
        /// Set by OnShowResult; starts true so the result view shows by default.
        /// </summary>
        private bool IsShow = true;
        [Parameter] public bool IsViewDrawer { get; set; }

        [Parameter]
        public BeefGhg BeefGhg { get; set; } = new BeefGhg();

        [Parameter] public EventCallback<BeefGhg> OnChange { get; set; }
        [Parameter] public bool IsEditable { get; set; } = true;
        [Parameter] public FormAction FormAction { get; set; }
        [Parameter] public string YearOption { get; set; } = string.Empty;
        [Parameter] public ProjectDesignReviewPlan ProjectDesignReviewPlan { get; set; } = new ProjectDesignReviewPlan();

        private string baseURI = string.Empty;

        private async Task OnComputeResult()
        {
            await OnChange.InvokeAsync(BeefGhg);
        }

        private async Task OnSubmit()
        {
            await OnChange.InvokeAsync(BeefGhg);
        }

        private BeefDataFormModel BeefData { get; set; } = new BeefDataFormModel();


        public async Task PrepareAsync(bool isViewDrawer, string backTitle, BeefGhg beefGhg, string uri, string ghgId = null, bool useDefaultBaseUri = false)
        {
            await JSRuntime.InvokeAsync<string>("disableOutsideDrawerClick", string.Empty);
            BackTitle = backTitle;
            IsViewDrawer = isViewDrawer;
            if (useDefaultBaseUri)
            {
                baseURI = uri;
            }
            else
            {
                // Keeps the current URI up to the first occurrence of the plan Id, then re-appends
                // the Id, "/" and uri, e.g. current path projects/P1/claims with Id P1 and uri ghg
                // gives projects/P1/ghg under the app base.
                baseURI = NavigationManager.Uri.Split(ProjectDesignReviewPlan.Id).FirstOrDefault() + ProjectDesignReviewPlan.Id + "/" + uri;

                // Removing the app base turns the absolute path into one relative to it before it
                // is passed to ChangeUrl.
                if (baseURI.Contains(NavigationManager.BaseUri, StringComparison.OrdinalIgnoreCase))
                {
                    baseURI = baseURI.Replace(NavigationManager.BaseUri, string.Empty);
                }
            }

            Open = true;
            // An existing record gets "/" plus ghgId as the path end; a null ghgId leaves the path
            // ending in "/".
            if (beefGhg != null)
            {
                BeefGhg = beefGhg;
                BeefData = new BeefDataFormModel(BeefGhg.BeefData);
                ChangeUrl(baseURI + "/" + ghgId);
            }
            else
            {
                BeefGhg = new BeefGhg();
                BeefData = new BeefDataFormModel();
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

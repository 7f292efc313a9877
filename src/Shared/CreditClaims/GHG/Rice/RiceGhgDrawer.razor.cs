/*
 * Blazor drawer for creating or editing a rice GHG record, opened from outside through
 * PrepareAsync rather than through parameters alone. PrepareAsync blocks outside clicks through a
 * JavaScript call, works out a relative base address, loads either the supplied record or a blank
 * one into RiceGhg and the RiceData form model, and rewrites the browser address to an edit or
 * create path. Compute and submit both hand the current RiceGhg back to the parent through
 * OnChange, and OnShowResult toggles the IsShow flag.
 */
using Zaldetor.Model.CFT.Rices;
using Zaldetor.Model.Projects.PDRP;
using Zaldetor.Web.UI.Commons.Client.CFT.BaseComponents;
using Zaldetor.Web.UI.Commons.Client.CFT.Models.Rices;
using Zaldetor.Web.UI.Commons.Client.Helper;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;

namespace Zaldetor.Web.UI.Commons.Client.Shared.CreditClaims.GHG.Rice
{
    public partial class RiceGhgDrawer : CFTBaseComponent
    {
        [Parameter] public bool IsViewDrawer { get; set; }
        [Parameter] public EventCallback<RiceGhg> OnChange { get; set; }
        [Parameter] public FormAction FormAction { get; set; }
        [Parameter] public RiceGhg RiceGhg { get; set; } = new();
        [Parameter] public bool IsEditable { get; set; } = true;
        [Parameter] public string YearOption { get; set; } = string.Empty;
        [Parameter] public ProjectDesignReviewPlan ProjectDesignReviewPlan { get; set; } = new();

        private bool IsShow = true;
        private string baseURI = string.Empty;
        private RiceDataFormModel RiceData = new();

        /// <summary>
        /// Prepare to Set and Get current Rice and Fields
        /// Also set the current baseUri
        /// </summary>
        /// <param name="isViewDrawer"></param>
        /// <param name="backTitle"></param>
        /// <param name="riceGhg"></param>
        /// <param name="uri"></param>
        /// <param name="ghgId"></param>
        /// <param name="useDefaultBaseUri"></param>
        /// <returns></returns>
        public async Task PrepareAsync(bool isViewDrawer, string backTitle, RiceGhg riceGhg, string uri, string ghgId = null, bool useDefaultBaseUri = false)
        {
            await JSRuntime.InvokeAsync<string>("disableOutsideDrawerClick", string.Empty);
            BackTitle = backTitle;
            IsViewDrawer = isViewDrawer;

            if (useDefaultBaseUri)
            {
                //For Standalone Details page
                baseURI = uri;
            }
            else
            {
                string projectId = NavigationManager.Uri.Split(ProjectDesignReviewPlan.Id).FirstOrDefault() ?? string.Empty;
                baseURI = projectId + ProjectDesignReviewPlan.Id + "/" + uri;
                // Removes the application base address so that the address passed to ChangeUrl is
                // relative.
                if (baseURI.Contains(NavigationManager.BaseUri, StringComparison.OrdinalIgnoreCase))
                {
                    baseURI = baseURI.Replace(NavigationManager.BaseUri, string.Empty);
                }
            }

            Open = true;
            if (riceGhg != null)
            {
                RiceGhg = riceGhg;
                RiceData = new RiceDataFormModel(RiceGhg.RiceData);
                // A null ghgId still adds the separator, so the path ends in "/".
                ChangeUrl(baseURI + "/" + ghgId);
            }
            else
            {
                // A null record means create mode, so the form starts from fresh objects instead
                // of reusing the previous record's data.
                RiceGhg = new();
                RiceData = new();
                ChangeUrl(baseURI + "/create");
            }
            // The method is called directly rather than through a parameter update, so a re-render
            // is requested here to show the opened drawer and its data.
            StateHasChanged();
        }

        /// <summary>
        /// Method to compute rice is ready
        /// </summary>
        /// <returns></returns>
        private async Task OnComputeResult()
        {
            await OnChange.InvokeAsync(RiceGhg);
        }
        /// <summary>
        /// Method to event RiceData was saved
        /// </summary>
        /// <returns></returns>
        private async Task OnSubmit()
        {
            // Raises the same callback as the compute handler, so the parent cannot tell a save
            // from a compute result.
            await OnChange.InvokeAsync(RiceGhg);
        }

        private void OnShowResult(bool value)
        {
            IsShow = value;
        }
    }
}

/*
 * A drawer for creating or editing one rice GHG entry. Prepare opens it: it builds a base route,
 * loads or resets the form model, checks a loaded entry's data, and moves the browser to an edit
 * or create route. The form works on RiceData. Submit re-checks it and reports the entry and its
 * validity through OnChange. Delete closes the drawer first and then raises OnDelete. The baseURI
 * set in Prepare is reused when the drawer closes.
 */
using Zaldetor.Web.UI.Commons.Client.CFT.Models.Rices;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Zaldetor.Model.Projects.PDRP;
using Zaldetor.Model.CFT.Rices;
using Zaldetor.Web.UI.Commons.Client.Helper;
using Zaldetor.Model.CFT.Misc;
using Zaldetor.Web.UI.Commons.Client.CFT.BaseComponents;
using static Zaldetor.Web.UI.Commons.Client.CFT.Models.Rices.RiceDataFormModel;

namespace Zaldetor.Web.UI.Commons.Client.CFT.GHG.Rice
{
    public partial class RiceGhgDrawer : CFTBaseComponent
    {
        [Parameter]
        public EventCallback<(RiceGhg RiceGhg, bool isValid)> OnChange { get; set; }
        [Parameter]
        public EventCallback OnDrawerClose { get; set; }
        [Parameter]
        public EventCallback<RiceGhg> OnDelete { get; set; }
        [Parameter]
        public RiceGhg RiceGhg { get; set; } = new RiceGhg();
        [Parameter]
        public FormAction FormAction { get; set; }
        [Parameter]
        public bool IsEditable { get; set; } = true;
        [Parameter]
        public List<GhgField> GhgSelectedField { get; set; } = new List<GhgField>();
        [Parameter]
        public string YearOption { get; set; } = string.Empty;
        [Parameter]
        public ProjectDesignReviewPlan ProjectDesignReviewPlan { get; set; } = new ProjectDesignReviewPlan();
        [Parameter]
        public bool IsShow { get; set; }

        private RiceDataFormModel RiceData = new RiceDataFormModel();
        private RiceDataValidator riceDataValidator = new RiceDataValidator();
        public bool IsValid = true;
        private string baseURI = string.Empty;

        /// <summary>
        /// Passes the flag and the stored baseURI to OnCloseDrawer; the parent's OnDrawerClose
        /// callback is raised only when close is false.
        /// </summary>
        private async Task CloseDrawer(bool close)
        {
            await OnCloseDrawer(close, baseURI);
            if (!close)
            {
                await OnDrawerClose.InvokeAsync();
            }
        }

        private async Task OnComputeResult()
        {
            // Reports the entry as valid without running the validator.
            await OnChange.InvokeAsync((RiceGhg, true));
        }

        public async void Prepare(RiceGhg riceGhg, string backTitle, string uri, string ghgId = null, bool useDefaultBaseUri = false)
        {
            await JSRuntime.InvokeAsync<string>("disableOutsideDrawerClick", string.Empty);

            BackTitle = backTitle;
            if (useDefaultBaseUri)
            {
                baseURI = uri;
            }
            else
            {
                baseURI = NavigationManager.Uri.Split(ProjectDesignReviewPlan.Id).FirstOrDefault() + ProjectDesignReviewPlan.Id + "/" + uri;

                if (baseURI.Contains(NavigationManager.BaseUri, StringComparison.OrdinalIgnoreCase))
                {
                    baseURI = baseURI.Replace(NavigationManager.BaseUri, string.Empty);
                }
            }

            Open = true;
            IsValid = true;
            if (riceGhg != null)
            {
                RiceGhg = riceGhg;
                RiceData = new RiceDataFormModel(RiceGhg.RiceData);
                // Entries with status "computed" skip validation, so IsValid stays true for them.
                if (RiceGhg.Status != "computed")
                {
                    var result = await riceDataValidator.ValidateAsync(RiceData);
                    IsValid = result.IsValid;
                }
                // A null ghgId concatenates as an empty segment, giving ".../rice/edit" after a
                // double slash.
                ChangeUrl(baseURI + "/" + ghgId + "/rice/edit");
            }
            else
            {
                RiceGhg = new RiceGhg();
                RiceData = new RiceDataFormModel();
                ChangeUrl(baseURI + "/rice/create");
            }
            StateHasChanged();

        }
        private async Task OnDeleteGHG()
        {
            // Closing with false raises OnDrawerClose before OnDelete receives the entry.
            await CloseDrawer(false);
            await OnDelete.InvokeAsync(RiceGhg);
        }

        private async Task OnSubmit()
        {
            var result = await riceDataValidator.ValidateAsync(RiceData);
            IsValid = result.IsValid;
            
            // The result is sent even when invalid, so the receiver decides what to do with
            // failing data.
            await OnChange.InvokeAsync((RiceGhg, IsValid));
        }
    }
}

/*
 * Drawer that hosts the dairy GHG form and, when allowed, its results. Prepare opens it for an
 * existing or new assessment: it works out the address to return to, loads the form model,
 * validates uncomputed data and rewrites the browser address to an edit or create route. Saves
 * from the form revalidate and report the assessment with its validity to the parent through
 * OnChange. Closing, going back and deleting restore the return address before the parent is told.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Zaldetor.Web.UI.Commons.Client.CFT.BaseComponents;
using Zaldetor.Web.UI.Commons.Client.CFT.GHG.Results;
using Zaldetor.Web.UI.Commons.Client.Shared.Misc.BackDrawer;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using MudBlazor;

namespace Zaldetor.Web.UI.Commons.Client.CFT.GHG.Dairy
{
    public class DairyGhgDrawer : CFTBaseComponent
    {
        [Parameter]
        public EventCallback OnDrawerClose { get; set; }

        [Parameter]
        public Model.CFT.Dairys.DairyGhg DairyGhg { get; set; } = new Model.CFT.Dairys.DairyGhg();

        [Parameter]
        public EventCallback<(Model.CFT.Dairys.DairyGhg, bool)> OnChange { get; set; }

        [Parameter]
        public bool IsEditable { get; set; } = true;

        [Parameter]
        public Helper.FormAction FormAction { get; set; }

        [Parameter]
        public List<Model.CFT.Misc.GhgField> GhgSelectedField { get; set; } = new List<Model.CFT.Misc.GhgField>();

        [Parameter]
        public EventCallback<Model.CFT.Dairys.DairyGhg> OnDelete { get; set; }

        [Parameter]
        public string YearOption { get; set; } = string.Empty;

        [Parameter]
        public Model.Projects.PDRP.ProjectDesignReviewPlan ProjectDesignReviewPlan { get; set; } = new Model.Projects.PDRP.ProjectDesignReviewPlan();

        /// <summary>
        /// Address the browser returns to when the drawer closes. Prepare sets it; it is empty
        /// until then.
        /// </summary>
        private string baseURI = string.Empty;

        [Parameter]
        public bool IsShow { get; set; } = false;

        private Models.Dairys.DairyDataFormModel DairyData = new Models.Dairys.DairyDataFormModel();

        private Models.Dairys.DairyDataFormModel.DairyDataValidator
            dairyDataValidator = new Models.Dairys.DairyDataFormModel.DairyDataValidator();

        /// <summary>
        /// Whether the form data passed the validator at the last Prepare or save; false hides the
        /// results panel.
        /// </summary>
        public bool IsValid = true;

        /// <summary>
        /// The render tree is built by hand in code: a temporary end-anchored drawer holding the
        /// back bar, the DairyView form and, only when IsShow and IsValid are both true, the
        /// DairyResults panel.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudDrawer>(0);
            builder.AddAttribute(1, "Class", "custom-drawer-pointer");
            builder.AddAttribute(2, "Width", "900px");
            builder.AddAttribute(3, "Elevation", 1);
            builder.AddAttribute(4, "Anchor", Anchor.End);
            builder.AddAttribute(5, "Variant", DrawerVariant.Temporary);
            builder.AddAttribute(6, "Open", Open);
            // The drawer reports its new open state here. False, on closing, resets the address
            // and raises OnDrawerClose.
            builder.AddAttribute(7, "OpenChanged", EventCallback.Factory.Create<bool>(this, (bool e) => CloseDrawer(e)));
            builder.AddAttribute(8, "ChildContent", (RenderFragment)(drawer =>
            {
                drawer.OpenComponent<BackDrawerComponent>(9);
                drawer.AddAttribute(10, "Class", "ml-6 mr-6 mt-1");
                drawer.AddAttribute(11, "Title", BackTitle);
                drawer.AddAttribute(12, "OnBack", EventCallback.Factory.Create(this, (object _) => OnCloseDrawer(false, baseURI)));
                // Close does what Back does and also raises OnCloseDrawerEvent.
                drawer.AddAttribute(13, "OnClose", EventCallback.Factory.Create(this, async (object _) =>
                {
                    await OnCloseDrawer(false, baseURI);
                    await OnCloseDrawerEvent.InvokeAsync();
                }));
                drawer.CloseComponent();
                drawer.AddMarkupContent(14, "\r\n    ");

                drawer.OpenComponent<DairyView>(15);
                drawer.AddAttribute(16, "YearOption", YearOption);
                drawer.AddAttribute(17, "OnDelete", EventCallback.Factory.Create(this, OnDeleteGHG));
                drawer.AddAttribute(18, "GhgSelectedField", GhgSelectedField);
                drawer.AddAttribute(19, "DairyGhg", DairyGhg);
                drawer.AddAttribute(20, "DairyData", DairyData);
                drawer.AddAttribute(21, "IsEditable", IsEditable);
                drawer.AddAttribute(22, "ProjectDesignReviewPlan", ProjectDesignReviewPlan);
                // The bool from the form is ignored, because OnSubmit revalidates on its own.
                drawer.AddAttribute(23, "OnChange", EventCallback.Factory.Create<bool>(this, async (bool e) =>
                {
                    await OnSubmit();
                }));
                drawer.AddAttribute(24, "FormAction", FormAction);
                drawer.CloseComponent();

                if (IsShow && IsValid)
                {
                    drawer.OpenComponent<DairyResults>(25);
                    drawer.AddAttribute(26, "OnCompute", EventCallback.Factory.Create(this, OnComputeResult));
                    drawer.AddAttribute(27, "DairyGhg", DairyGhg);
                    drawer.CloseComponent();
                }
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Close the dialog
        /// </summary>
        /// <param name="close"></param>
        private async Task CloseDrawer(bool close)
        {
            await OnCloseDrawer(close, baseURI);

            if (!close)
                await OnDrawerClose.InvokeAsync();
        }

        private async Task OnComputeResult()
        {
            // Reports the assessment as valid without revalidating.
            await OnChange.InvokeAsync((DairyGhg, true)); 
        }

        /// <summary>
        /// ProjectDesignReviewPlan must be set first, since its Id shapes the return address. A
        /// null dairyGhg starts a new assessment at the create route; otherwise the given one is
        /// edited at its edit route.
        /// </summary>
        public async void Prepare(Model.CFT.Dairys.DairyGhg dairyGhg,
            string backTitle,
            string uri,
            string? ghgId = null,
            bool useDefaultBaseUri = false)
        {
            await JSRuntime.InvokeAsync<string>("disableOutsideDrawerClick", "");
            BackTitle = backTitle;

            if (useDefaultBaseUri)
                baseURI = uri;
            else
            {
                baseURI = NavigationManager
                .Uri
                .Split(ProjectDesignReviewPlan.Id)
                .FirstOrDefault() + ProjectDesignReviewPlan.Id + "/" + uri;

                if (baseURI.Contains(NavigationManager.BaseUri, StringComparison.OrdinalIgnoreCase))
                    baseURI = baseURI.Replace(NavigationManager.BaseUri, string.Empty);
            }

            Open = true;
            IsValid = true;
            if (dairyGhg is not null)
            {
                DairyGhg = dairyGhg;
                DairyData = new Models.Dairys.DairyDataFormModel(DairyGhg.DairyData);

                // Data already marked "computed" is not revalidated and stays valid, so its
                // results can show.
                if (DairyGhg.Status != "computed")
                {
                    var validatorResult = await
                        dairyDataValidator
                        .ValidateAsync(DairyData);

                    IsValid =
                        validatorResult.IsValid;
                }

                // E.g. "projects/abc/ghg/42/dairy/edit" for id "42".
                ChangeUrl(baseURI + "/" + ghgId + "/dairy/edit");
            }
            else
            {
                DairyGhg = new()
                    ;
                DairyData = new Models.Dairys.DairyDataFormModel();
                ChangeUrl(baseURI + "/dairy/create");
            }

            StateHasChanged();
        }

        /// <summary>
        /// The drawer is closed and the address restored before the parent deletes the assessment.
        /// </summary>
        private async Task OnDeleteGHG()
        {
            await CloseDrawer(false);
            await OnDelete.InvokeAsync(DairyGhg);
        }

        private async Task OnSubmit()
        {
            // Every save revalidates, so fixing the data makes the results panel available again.
            var validatorResult = await dairyDataValidator.ValidateAsync(DairyData);

            IsValid = validatorResult.IsValid;

            await OnChange.InvokeAsync((DairyGhg, IsValid));
        }
    }
}

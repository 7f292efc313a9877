/*
 * Drawer component that hosts a livestock GHG edit form and, when allowed, a results panel. A
 * parent calls Prepare to open it: Prepare sets the URL base, loads or resets the record and its
 * form model, pre-validates, rewrites the browser URL and re-renders. Each form change is
 * validated and passed to the parent through OnChange with a validity flag. That flag also decides
 * whether the results panel renders. Delete and close both go through CloseDrawer, which reads the
 * baseURI that Prepare stored, so Prepare must run first.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Zaldetor.Model.CFT.Misc;
using Microsoft.JSInterop;
using System.Collections.Generic;
using Zaldetor.Web.UI.Commons.Client.Helper;
using Microsoft.AspNetCore.Components.Forms;
using Zaldetor.Model.Projects.PDRP;
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Model;
using FluentValidation.Results;
using Zaldetor.Model.CFT.OtherLivestock;
using Zaldetor.Web.UI.Commons.Client.CFT.Models.Livestocks;
using Zaldetor.Web.UI.Commons.Client.CFT.BaseComponents;
using Zaldetor.Web.UI.Commons.Client.CFT.GHG.Results;
using MudBlazor;

namespace Zaldetor.Web.UI.Commons.Client.CFT.GHG.Livestock
{
    public class LivestockGhgDrawer : CFTBaseComponent
    {
        [Parameter] public EventCallback<(OtherLivestockGhg livestockGhg, bool isValid)> OnChange { get; set; }

        [Parameter] public FormAction FormAction { get; set; }

        [Parameter] public EventCallback OnDrawerClose { get; set; }

        [Parameter] public EventCallback<OtherLivestockGhg> OnDelete { get; set; }
        /// <summary>
        /// Reassigned by the reference capture each time the child LivestockView renders.
        /// </summary>
        private LivestockView LivestockView = new LivestockView();

        [Parameter]
        public OtherLivestockGhg LivestockGhg { get; set; } = new OtherLivestockGhg();

        /// <summary>
        /// Filled in by Prepare and passed to OnCloseDrawer, so it is empty until Prepare has run.
        /// </summary>
        private string baseURI = string.Empty;
        [Parameter]
        public bool IsEditable { get; set; } = true;

        [Parameter]
        public bool IsShow { get; set; }
        private LivestockDataFormModel LivestockData = new LivestockDataFormModel();
        private LivestockDataFormModel.LivestockDataValidator livestockDataValidator = new LivestockDataFormModel.LivestockDataValidator();

        [Parameter]
        public List<GhgField> GhgSelectedField { get; set; } = new List<GhgField>();

        [Parameter]
        public ProjectDesignReviewPlan ProjectDesignReviewPlan { get; set; } = new ProjectDesignReviewPlan();

        /// <summary>
        /// Holds the result of the last validation and hides the results panel while false; Prepare
        /// resets it to true.
        /// </summary>
        public bool IsValid = true;

        /// <summary>
        /// Maps a positive code to its LivestockType text by matching the code's string form, so 3
        /// matches Code "3"; zero, negative or unmatched codes give an empty string.
        /// </summary>
        private Func<int, string> type = p =>
              p <= 0 ? string.Empty : CFT.Livestock.LivestockSelect.LivestockType.Where(c => c.Code == p.ToString())
                   .FirstOrDefault()?.Content ?? string.Empty;

        private Func<int, string> year = p =>
            p <= 0 ? string.Empty : CFT.Livestock.LivestockSelect.ReportingYear.Where(c => c.Code == p.ToString())
                   .FirstOrDefault()?.Content ?? string.Empty;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudDrawer>(0);
            builder.AddAttribute(1, "Class", "custom-drawer-pointer");
            builder.AddAttribute(2, "Width", "900px");
            builder.AddAttribute(3, "Elevation", 1);
            builder.AddAttribute(4, "Anchor", Anchor.End);
            builder.AddAttribute(5, "Variant", DrawerVariant.Temporary);
            builder.AddAttribute(6, "Open", Open);
            builder.AddAttribute(7, "OpenChanged", EventCallback.Factory.Create<bool>(this, CloseDrawer));
            builder.AddAttribute(8, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<LivestockView>(9);
                content.AddAttribute(10, "LivestockData", LivestockData);
                content.AddAttribute(11, "OnDelete", EventCallback.Factory.Create(this, OnDeleteGHG));
                content.AddAttribute(12, "GhgSelectedField", GhgSelectedField);
                content.AddAttribute(13, "LivestockGhg", LivestockGhg);
                content.AddAttribute(14, "IsEditable", IsEditable);
                content.AddAttribute(15, "ProjectDesignReviewPlan", ProjectDesignReviewPlan);
                content.AddAttribute(16, "OnChange", EventCallback.Factory.Create<bool>(this, OnSubmit));
                content.AddAttribute(17, "FormAction", FormAction);
                content.AddComponentReferenceCapture(18, value => LivestockView = (LivestockView)value);
                content.CloseComponent();

                // The results panel needs both the IsShow parameter and a passing last validation.
                if (IsShow && IsValid)
                {
                    content.OpenComponent<LivestockResults>(19);
                    content.AddAttribute(20, "OnCompute", EventCallback.Factory.Create(this, OnComputeResult));
                    content.AddAttribute(21, "OtherLivestockGhg", LivestockGhg);
                    content.CloseComponent();
                }
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// The parent's OnDrawerClose is raised only when close is false, which covers the drawer
        /// being closed and the call from OnDeleteGHG.
        /// </summary>
        private async Task CloseDrawer(bool close)
        {
            await OnCloseDrawer(close, baseURI);
            if (!close)
            {
                await OnDrawerClose.InvokeAsync();
            }
        }

        /// <summary>
        /// Computed results are always reported as valid, with no validation run.
        /// </summary>
        private async Task OnComputeResult()
        {
            await OnChange.InvokeAsync((LivestockGhg, true));
        }

        private async Task OnSubmit()
        {
            // Validation runs against the LivestockData form model, not against LivestockGhg.
            ValidationResult validationResult = await livestockDataValidator.ValidateAsync(LivestockData);

            IsValid = validationResult.IsValid;

            await OnChange.InvokeAsync((LivestockGhg, IsValid));
        }

        private async Task OnDeleteGHG()
        {
            // The drawer is closed and its URL handling done before the parent is told to delete
            // the record.
            await CloseDrawer(false);
            await OnDelete.InvokeAsync(LivestockGhg);
        }


        /// <summary>
        /// Because the method is async void, callers cannot await it and resume before the JS call
        /// and validation finish.
        /// </summary>
        public async void Prepare(OtherLivestockGhg livestockGhg, string uri, string ghgId = null, bool useDefaultBaseUri = false)
        {
            await JSRuntime.InvokeAsync<string>("disableOutsideDrawerClick", string.Empty);
            if (useDefaultBaseUri)
            {
                baseURI = uri;
            }
            else
            {
                // Keeps the current URI up to the plan Id and appends uri, so
                // ".../plan/P1/summary" with Id "P1" and uri "ghg" becomes ".../plan/P1/ghg"; the
                // app base is then removed to leave a relative path.
                baseURI = NavigationManager.Uri.Split(ProjectDesignReviewPlan.Id).FirstOrDefault() + ProjectDesignReviewPlan.Id + "/" + uri;
                if (baseURI.Contains(NavigationManager.BaseUri, StringComparison.OrdinalIgnoreCase))
                {
                    baseURI = baseURI.Replace(NavigationManager.BaseUri, string.Empty);
                }
            }
            Open = true;
            IsValid = true;
            if (livestockGhg is not null)
            {
                LivestockGhg = livestockGhg;

                LivestockData = new LivestockDataFormModel(LivestockGhg.OtherLivestockData);

                // Records already marked "computed" skip validation and keep IsValid true.
                if (LivestockGhg.Status != "computed")
                {
                    ValidationResult livestockResult = await livestockDataValidator.ValidateAsync(LivestockData);
                    IsValid = livestockResult.IsValid;
                }

                // A null ghgId adds nothing between the two slashes, which leaves an empty path
                // segment.
                ChangeUrl(baseURI + "/" + ghgId + "/livestock/edit");
            }
            else
            {
                LivestockGhg = new OtherLivestockGhg();

                LivestockData = new();

                ChangeUrl(baseURI + "/livestock/create");
            }

            // Needed because Prepare is called from outside this component's own event handlers,
            // so Blazor does not re-render on its own.
            StateHasChanged();
        }
    }
}

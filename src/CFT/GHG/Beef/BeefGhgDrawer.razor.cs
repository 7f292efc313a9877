/*
 * Drives a right-hand drawer for editing one beef GHG record. Prepare opens it, builds the page
 * URL, loads the record or starts a blank one, and validates it. The render tree then shows a back
 * header, the BeefView form, and the BeefResults panel. Each form change goes through OnSubmit,
 * which re-validates and reports the record with its validity through OnChange. A computed result
 * replaces BeefGhg and is reported as valid. BeefGhg, BeefData, IsValid and baseURI are the state
 * that Prepare, rendering and the callbacks share.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Zaldetor.Model.CFT.Beefs;
using Zaldetor.Model.CFT.Misc;
using Zaldetor.Model.Projects.PDRP;
using Zaldetor.Web.UI.Commons.Client.CFT.BaseComponents;
using Zaldetor.Web.UI.Commons.Client.CFT.GHG.Results;
using Zaldetor.Web.UI.Commons.Client.CFT.Models.Beefs;
using Zaldetor.Web.UI.Commons.Client.Helper;
using Zaldetor.Web.UI.Commons.Client.Shared.Misc.BackDrawer;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using MudBlazor;

namespace Zaldetor.Web.UI.Commons.Client.CFT.GHG.Beef
{
    public class BeefGhgDrawer : CFTBaseComponent
    {
        [Parameter]
        public BeefGhg BeefGhg { get; set; } = new BeefGhg();

        [Parameter]
        public bool IsEditable { get; set; } = true;

        [Parameter]
        public ProjectDesignReviewPlan ProjectDesignReviewPlan { get; set; } = new ProjectDesignReviewPlan();

        [Parameter]
        public string YearOption { get; set; } = string.Empty;

        /// <summary>
        /// The flag is the outcome of CheckValidation when raised from OnSubmit, and is always true
        /// when raised from OnComputeResult.
        /// </summary>
        [Parameter]
        public EventCallback<(BeefGhg beefGhg, bool isValid)> OnChange { get; set; }

        [Parameter]
        public EventCallback<BeefGhg> OnDelete { get; set; }

        [Parameter]
        public EventCallback OnDrawerClose { get; set; }

        [Parameter]
        public bool IsShow { get; set; }

        [Parameter]
        public FormAction FormAction { get; set; }

        [Parameter]
        public List<GhgField> GhgSelectedField { get; set; } = new List<GhgField>();

        /// <summary>
        /// Form model handed to BeefView; Prepare rebuilds it from BeefGhg.BeefData, and
        /// CheckValidation adjusts and validates this same instance.
        /// </summary>
        private BeefDataFormModel BeefData = new BeefDataFormModel();
        private BeefResults BeefResults;
        /// <summary>
        /// Set only by Prepare; used as the target of every close call and as the prefix of the
        /// create and edit URLs.
        /// </summary>
        private string baseURI = string.Empty;

        /// <summary>
        /// The sequence numbers are fixed literals, so the renderer can match elements between
        /// renders; the conditional results block keeps numbers 25 to 29 whether or not it is
        /// present.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudDrawer>(0);
            builder.AddAttribute(1, "Class", "custom-drawer-pointer");
            builder.AddAttribute(2, "Width", "900px");
            builder.AddAttribute(3, "Elevation", 1);
            builder.AddAttribute(4, "Anchor", Anchor.End);
            builder.AddAttribute(5, "Variant", DrawerVariant.Temporary);
            builder.AddAttribute(6, "Open", this.Open);
            // The drawer reports its new open state here; a false value closes it and also raises
            // OnDrawerClose.
            builder.AddAttribute(7, "OpenChanged", EventCallback.Factory.Create<bool>(this, (bool open) => this.CloseDrawer(open)));
            builder.AddAttribute(8, "ChildContent", (RenderFragment)(childBuilder =>
            {
                childBuilder.OpenComponent<BackDrawerComponent>(9);
                childBuilder.AddAttribute(10, "Class", "ml-6 mr-6 mt-1");
                childBuilder.AddAttribute(11, "Title", this.BackTitle);
                childBuilder.AddAttribute(12, "OnBack", EventCallback.Factory.Create(this, () => this.OnCloseDrawer(false, this.baseURI)));
                // Unlike OnBack, closing from the header also raises OnCloseDrawerEvent after the
                // drawer has closed.
                childBuilder.AddAttribute(13, "OnClose", EventCallback.Factory.Create(this, async () =>
                {
                    await this.OnCloseDrawer(false, this.baseURI);
                    await this.OnCloseDrawerEvent.InvokeAsync();
                }));
                childBuilder.CloseComponent();
                childBuilder.AddMarkupContent(14, "\r\n    ");

                childBuilder.OpenComponent<BeefView>(15);
                childBuilder.AddAttribute(16, "BeefData", this.BeefData);
                childBuilder.AddAttribute(17, "OnDelete", EventCallback.Factory.Create(this, this.OnDeleteGHG));
                childBuilder.AddAttribute(18, "GhgSelectedField", this.GhgSelectedField);
                childBuilder.AddAttribute(19, "YearOption", this.YearOption);
                childBuilder.AddAttribute(20, "BeefGhg", this.BeefGhg);
                childBuilder.AddAttribute(21, "IsEditable", this.IsEditable);
                childBuilder.AddAttribute(22, "ProjectDesignReviewPlan", this.ProjectDesignReviewPlan);
                // The bool that BeefView sends is ignored, so every change re-runs validation
                // regardless of its value.
                childBuilder.AddAttribute(23, "OnChange", EventCallback.Factory.Create<bool>(this, async () => await this.OnSubmit()));
                childBuilder.AddAttribute(24, "FormAction", this.FormAction);
                childBuilder.CloseComponent();

                // Results appear only while the parent asks for them and the last validation
                // passed; a failed check hides them on the next render.
                if (this.IsShow && this.IsValid)
                {
                    childBuilder.OpenComponent<BeefResults>(25);
                    childBuilder.AddAttribute(26, "OnCompute", EventCallback.Factory.Create<BeefGhg>(this, this.OnComputeResult));
                    childBuilder.AddAttribute(27, "BeefGhg", this.BeefGhg);
                    childBuilder.AddAttribute(28, "GetBeefData", new Func<Task<BeefGhg>>(this.GetBeefDataAsync));
                    childBuilder.AddComponentReferenceCapture(29, reference => this.BeefResults = (BeefResults)reference);
                    childBuilder.CloseComponent();
                }
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// A false value is the closed state, so only then is the parent's OnDrawerClose raised,
        /// after OnCloseDrawer has run.
        /// </summary>
        private async Task CloseDrawer(bool close)
        {
            await OnCloseDrawer(close, this.baseURI);

            if (!close)
            {
                await this.OnDrawerClose.InvokeAsync();
            }
        }

        private async Task OnComputeResult(BeefGhg beef)
        {
            // The record returned by the results panel replaces the current one before the parent
            // is told, so the parent and the view see the computed version.
            this.BeefGhg = beef;
            await this.OnChange.InvokeAsync((this.BeefGhg, true));
            this.StateHasChanged();
        }

        private async Task OnDeleteGHG()
        {
            // The drawer is closed first, and the parent then receives the record that was open at
            // that moment.
            await this.CloseDrawer(false);
            await this.OnDelete.InvokeAsync(this.BeefGhg);
        }

        /// <summary>
        /// Submit
        /// </summary>
        private async Task OnSubmit()
        {
            await CheckValidation();
            await this.OnChange.InvokeAsync((this.BeefGhg, this.IsValid));
        }

        /// <summary>
        /// To trigger open drawer
        /// </summary>
        /// <param name="beefGhg"></param>
        /// <param name="backTitle"></param>
        /// <param name="uri"></param>
        /// <param name="ghgId"></param>
        /// <param name="useDefaultBaseUri"></param>
        public async void Prepare(BeefGhg beefGhg, string backTitle, string uri, string ghgId = null, bool useDefaultBaseUri = false)
        {
            // Outside-click closing is switched off through JS interop before any state changes.
            await this.JSRuntime.InvokeAsync<string>("disableOutsideDrawerClick", string.Empty);

            this.BackTitle = backTitle;
            if (useDefaultBaseUri)
            {
                this.baseURI = uri;
            }
            else
            {
                this.baseURI = this.NavigationManager.Uri.Split(this.ProjectDesignReviewPlan.Id).FirstOrDefault() + ProjectDesignReviewPlan.Id + "/" + uri;

                if (this.baseURI.Contains(this.NavigationManager.BaseUri, StringComparison.OrdinalIgnoreCase))
                {
                    this.baseURI = this.baseURI.Replace(this.NavigationManager.BaseUri, string.Empty);
                }
            }
            this.Open = true;
            // Validity is reset before loading. A new record is never validated here, so results
            // may show for it until the first form change.
            this.IsValid = true;
            if (beefGhg != null)
            {
                this.BeefGhg = beefGhg;
                this.BeefData = new BeefDataFormModel(this.BeefGhg.BeefData);
                // An existing record is validated as it is opened, so IsValid matches it before
                // the first render.
                await CheckValidation();

                // ghgId is used only on the edit path; the create path needs no id.
                ChangeUrl(this.baseURI + "/" + ghgId + "/beef/edit");
            }
            else
            {
                this.BeefGhg = new BeefGhg();

                this.BeefData = new BeefDataFormModel();
                ChangeUrl(this.baseURI + "/beef/create");
            }

            this.StateHasChanged();
        }

        private BeefDataFormModel.BeefDataValidator beefDataValidator = new BeefDataFormModel.BeefDataValidator();
        public bool IsValid = true;
        /// <summary>
        /// Records whose Status is "computed" are skipped, which leaves IsValid as it was.
        /// Otherwise the flags on each feed component and fertiliser are set before ValidateAsync
        /// runs, so the validator sees them.
        /// </summary>
        private async Task CheckValidation()
        {
            if (BeefGhg.Status != "computed")
            {
                // Only the "dmi" feed approach marks feed components as not average-feed; an empty
                // or any other approach marks them all as average-feed.
                if (!string.IsNullOrEmpty(this.BeefData.general.feed_approach) && this.BeefData.general.feed_approach == "dmi")
                {
                    for (var i = 0; i < this.BeefData.feed_components.Count; i++)
                    {
                        this.BeefData.feed_components[i].isAverageFeed = false;
                    }
                }
                else
                {
                    for (var i = 0; i < this.BeefData.feed_components.Count; i++)
                    {
                        this.BeefData.feed_components[i].isAverageFeed = true;
                    }
                }

                for(var i = 0; i < this.BeefData.fertilisers.Count; i++)
                {
                    this.BeefData.fertilisers[i].RequiresMethodValidation = false;
                }

                //validation
                var result = await beefDataValidator.ValidateAsync(this.BeefData);
                this.IsValid = result.IsValid;
            }
        }

        private async Task<BeefGhg> GetBeefDataAsync()
        {
            // The record id is read from the browser's current URL through JS, not from Prepare's
            // arguments.
            var ghgId = await this.JSRuntime.InvokeAsync<string>("GetCurrentUrl", string.Empty);

            if(YearOption == "project")
            {
                // Example: ".../projectBeefQuantification/G7/beef/edit" yields "G7". If the marker
                // is missing, the whole URL remains, and the lookup then returns null.
                ghgId = ghgId.Split("projectBeefQuantification/").LastOrDefault()?.Replace("/beef/edit", string.Empty);

                return await Task.FromResult(this.ProjectDesignReviewPlan.ProjectGhgQuantification.Beef.Ghg.FirstOrDefault(x => x.Id == ghgId));
            }
            else
            {
                ghgId = ghgId.Split("baselineBeefQuantification/").LastOrDefault()?.Replace("/beef/edit", string.Empty);

                // When the baseline uses averages, the average list is searched whatever
                // YearOption says.
                if (this.ProjectDesignReviewPlan.BaselineGhgQuantification.Beef.UseAverage)
                {
                    return await Task.FromResult(this.ProjectDesignReviewPlan.BaselineGhgQuantification.Beef.AverageGhg.FirstOrDefault(x => x.Id == ghgId));
                }

                // Any option other than "Year 1" or "Year 2" falls through to the Year3 list; a
                // missing id returns null.
                return YearOption switch
                {
                    "Year 1" => await Task.FromResult(this.ProjectDesignReviewPlan.BaselineGhgQuantification.Beef.Year1.FirstOrDefault(x => x.Id == ghgId)),
                    "Year 2" => await Task.FromResult(this.ProjectDesignReviewPlan.BaselineGhgQuantification.Beef.Year2.FirstOrDefault(x => x.Id == ghgId)),
                    _ => await Task.FromResult(this.ProjectDesignReviewPlan.BaselineGhgQuantification.Beef.Year3.FirstOrDefault(x => x.Id == ghgId)),
                };
            }
        }
    }
}

/*
 * Shows a project's beef GHG calculations with a total and an annual average in tonnes of CO2-e,
 * and lists each calculation in an expandable panel. PrepareAsync loads the beef quantification
 * from the plan and, when the URL points below "/beef/", opens the create/edit drawer for one
 * calculation. Both the drawer's OnChange and each row's OnActiveChange write the changed
 * calculation into the shared projectBeefQuantification list by Id, then call OnSave. OnSave
 * copies that list back onto the plan and sends it as one section update through MediatR. The
 * outcome is reported in a toast.
 */
using System.Globalization;
using Zaldetor.Model.CFT.Beefs;
using Zaldetor.Model.Projects.PDRP;
using Zaldetor.Model.Projects.PDRP.GHG;
using Zaldetor.Web.UI.Commons.Client.Commands;
using Zaldetor.Web.UI.Commons.Client.Shared.Misc.BackDrawer;
using MediatR;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using Zaldetor.Web.UI.Commons.Client.Units;
using Zaldetor.Web.UI.Shared.Constants;
using Zaldetor.Web.UI.Commons.Client.Helper;
using Zaldetor.Web.UI.Shared.Responses.Base;

namespace Zaldetor.Web.UI.Commons.Client.Shared.CreditClaims.GHG.Beef
{
    public class ProjectBeefView : BaseDrawerComponent
    {
        /// <summary>
        /// The panel header shows CollapseIcon while the panel is open and ExpandIcon while it is
        /// closed. It follows isOpenPanel, so the header redraws when the panel toggles.
        /// </summary>
        private const string CollapseIcon = "<rect fill=\"none\" height=\"24\" width=\"24\"/><path d=\"M22,3.41l-5.29,5.29L20,12h-8V4l3.29,3.29L20.59,2L22,3.41z M3.41,22l5.29-5.29L12,20v-8H4l3.29,3.29L2,20.59L3.41,22z\"/>";
        private const string ExpandIcon = "<rect fill=\"none\" height=\"24\" width=\"24\"/><polygon points=\"21,11 21,3 13,3 16.29,6.29 6.29,16.29 3,13 3,21 11,21 7.71,17.71 17.71,7.71\"/>";

        [Inject]
        private ISnackbar Toaster { get; set; }

        [Inject]
        private NavigationManager NavigationManager { get; set; }

        [Inject]
        private IMediator Mediatr { get; set; }

        public ProjectDesignReviewPlan ProjectDesignReviewPlan { get; set; } = new ProjectDesignReviewPlan();
        /// <summary>
        /// This is the working copy that the totals, the row list and every save read from.
        /// PrepareAsync replaces it with the plan's beef section.
        /// </summary>
        private ProjectBeefQuantification projectBeefQuantification = new ProjectBeefQuantification();
        private bool isEditable = false;
        private BeefGhgDrawer BeefViewEdit;
        private bool isOpenPanel = true;
        private bool viewBeefEdit = false;
        public string GhgId { get; set; }
        private string Uri = string.Empty;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudGrid>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(grid =>
            {
                grid.OpenComponent<MudItem>(2);
                grid.AddAttribute(3, "lg", 12);
                grid.AddAttribute(4, "ChildContent", (RenderFragment)(titleItem =>
                {
                    titleItem.OpenComponent<MudText>(5);
                    titleItem.AddAttribute(6, "Typo", Typo.h6);
                    titleItem.AddAttribute(7, "ChildContent", (RenderFragment)(title =>
                    {
                        title.AddMarkupContent(8, "<b>GHG Calculations - Project Beef GHG</b>");
                    }));
                    titleItem.CloseComponent();
                }));
                grid.CloseComponent();

                grid.OpenComponent<MudItem>(9);
                grid.AddAttribute(10, "lg", 12);
                grid.AddAttribute(11, "ChildContent", (RenderFragment)(item =>
                {
                    item.OpenComponent<MudAlert>(12);
                    item.AddAttribute(13, "Class", "mud-alert-bg-color mb-5 custom-alert");
                    item.AddAttribute(14, "Style", "width: auto;");
                    item.AddAttribute(15, "Severity", Severity.Error);
                    item.AddAttribute(16, "Icon", SVGConstant.GrowingArea);
                    item.AddAttribute(17, "ChildContent", (RenderFragment)(alert =>
                    {
                        alert.OpenElement(18, "div");
                        alert.AddAttribute(19, "class", "spread-content w-100");
                        alert.OpenComponent<MudText>(20);
                        alert.AddAttribute(21, "Class", "mb-1");
                        alert.AddAttribute(22, "ChildContent", (RenderFragment)(label =>
                        {
                            label.AddMarkupContent(23, "<b>Total</b>");
                        }));
                        alert.CloseComponent();
                        alert.OpenComponent<MudText>(24);
                        alert.AddAttribute(25, "Class", "mb-1");
                        alert.AddAttribute(26, "ChildContent", (RenderFragment)(value =>
                        {
                            var total = projectBeefQuantification.Ghg.Sum(x => x.BeefResult.total_emissions.Sum(a => Convert.ToDouble(a.total_CO2e, CultureInfo.InvariantCulture)));
                            value.OpenElement(27, "b");
                            value.AddContent(28, WeightUnits.KgToTonne(Math.Round(total, 2), 2));
                            value.AddContent(29, " tCO");
                            value.AddMarkupContent(30, "<sub>2</sub>-e");
                            value.CloseElement();
                        }));
                        alert.CloseComponent();
                        alert.CloseElement();

                        alert.OpenElement(31, "div");
                        alert.AddAttribute(32, "class", "spread-content w-100");
                        alert.OpenComponent<MudText>(33);
                        alert.AddAttribute(34, "Class", "mb-1");
                        alert.AddAttribute(35, "ChildContent", (RenderFragment)(label =>
                        {
                            label.AddMarkupContent(36, "<b>Annual Average</b>");
                        }));
                        alert.CloseComponent();
                        alert.OpenComponent<MudText>(37);
                        alert.AddAttribute(38, "Class", "mb-1");
                        alert.AddAttribute(39, "ChildContent", (RenderFragment)(value =>
                        {
                            value.OpenElement(40, "b");
                            // The annual figure comes from the quantification's own
                            // AverageAnnualEmissions and is rounded the same way as the total.
                            value.AddContent(41, WeightUnits.KgToTonne(Math.Round(projectBeefQuantification.AverageAnnualEmissions(), 2), 2));
                            value.AddContent(42, " tCO");
                            value.AddMarkupContent(43, "<sub>2</sub>-e");
                            value.CloseElement();
                        }));
                        alert.CloseComponent();
                        alert.CloseElement();
                    }));
                    item.CloseComponent();

                    item.OpenComponent<MudExpansionPanels>(44);
                    item.AddAttribute(45, "Elevation", 0);
                    item.AddAttribute(46, "ChildContent", (RenderFragment)(panels =>
                    {
                        panels.OpenComponent<MudExpansionPanel>(47);
                        panels.AddAttribute(48, "Class", "pa-1");
                        panels.AddAttribute(49, "HideIcon", true);
                        panels.AddAttribute(50, "Expanded", isOpenPanel);
                        // The callback keeps isOpenPanel in step with the panel, so the header
                        // icon at sequence 61 swaps on the next render.
                        panels.AddAttribute(51, "ExpandedChanged", EventCallback.Factory.Create<bool>(this, value => isOpenPanel = value));
                        panels.AddAttribute(52, "TitleContent", (RenderFragment)(panelTitle =>
                        {
                            panelTitle.OpenElement(53, "div");
                            panelTitle.AddAttribute(54, "class", "d-flex align-center");
                            panelTitle.OpenComponent<MudText>(55);
                            panelTitle.AddAttribute(56, "Typo", Typo.subtitle1);
                            panelTitle.AddAttribute(57, "ChildContent", (RenderFragment)(text =>
                            {
                                text.AddMarkupContent(58, "<b>Annual Average Estimate</b>");
                            }));
                            panelTitle.CloseComponent();
                            panelTitle.OpenComponent<MudIcon>(59);
                            panelTitle.AddAttribute(60, "Style", "width: 22.85px; height: 20px;");
                            panelTitle.AddAttribute(61, "Icon", isOpenPanel ? CollapseIcon : ExpandIcon);
                            panelTitle.AddAttribute(62, "Class", "ml-auto");
                            panelTitle.CloseComponent();
                            panelTitle.CloseElement();
                        }));
                        panels.AddAttribute(63, "ChildContent", (RenderFragment)(panelContent =>
                        {
                            // The index is 1-based and follows list order, so the second
                            // calculation is titled "Beef GHG Quantification 2" in its back title.
                            int index = 0;
                            foreach (var beefGhg in projectBeefQuantification.Ghg)
                            {
                                index++;
                                panelContent.OpenComponent<BeefQuantification>(64);
                                panelContent.AddAttribute(65, "YearOption", "project");
                                panelContent.AddAttribute(66, "BackTitle", $"{BackTitle} / Project / Beef GHG Quantification {index}");
                                panelContent.AddAttribute(67, "IsEditable", false);
                                panelContent.AddAttribute(68, "ProjectDesignReviewPlan", ProjectDesignReviewPlan);
                                panelContent.AddAttribute(69, "UseDefaultBaseUri", true);
                                panelContent.AddAttribute(70, "BaseComponent", Uri);
                                panelContent.AddAttribute(71, "Index", index);
                                panelContent.AddAttribute(72, "BeefGhg", beefGhg);
                                // A row that reports a change goes to OnActiveBeefGhgChange, which
                                // saves only if the row's Id is still in the list.
                                panelContent.AddAttribute(73, "OnActiveChange", EventCallback.Factory.Create<BeefGhg>(this, OnActiveBeefGhgChange));
                                panelContent.AddAttribute(74, "OnCloseDrawerEvent", EventCallback.Factory.Create(this, async () =>
                                {
                                    await OnCloseDrawerEvent.InvokeAsync();
                                }));
                                panelContent.CloseComponent();
                            }
                        }));
                        panels.CloseComponent();
                    }));
                    item.CloseComponent();
                }));
                grid.CloseComponent();
            }));
            builder.CloseComponent();

            // The drawer always opens in Create mode. Whether an existing calculation is shown
            // comes only from what NavigateToFormAction passes to its PrepareAsync.
            builder.OpenComponent<BeefGhgDrawer>(75);
            builder.AddAttribute(76, "ProjectDesignReviewPlan", ProjectDesignReviewPlan);
            builder.AddAttribute(77, "FormAction", FormAction.Create);
            builder.AddAttribute(78, "OnChange", EventCallback.Factory.Create<BeefGhg>(this, OnCreateBeef));
            builder.AddAttribute(79, "Open", viewBeefEdit);
            builder.AddAttribute(80, "OpenChanged", EventCallback.Factory.Create<bool>(this, value => viewBeefEdit = value));
            // BeefViewEdit is only set after the first render, so PrepareAsync, which can reach
            // BeefViewEdit.PrepareAsync, must run after this view has rendered.
            builder.AddComponentReferenceCapture(81, drawer => BeefViewEdit = (BeefGhgDrawer)drawer);
            builder.CloseComponent();
        }

        public async Task PrepareAsync(ProjectDesignReviewPlan projectDesignReviewPlan, string backTitle ,string ghgId, string uri)
        {
            this.BackTitle = backTitle;
            this.ProjectDesignReviewPlan = projectDesignReviewPlan;
            this.GhgId = ghgId;
            this.Uri = uri;

            // The list is taken from the plan without a copy. Edits to it therefore also show on
            // ProjectDesignReviewPlan before any save.
            projectBeefQuantification = ProjectDesignReviewPlan.ProjectGhgQuantification.Beef;

            // Any status other than exactly "approved" (case-sensitive) leaves isEditable true.
            isEditable = ProjectDesignReviewPlan.Status != "approved"; 

            await NavigateToFormAction();

            // PrepareAsync is called from the parent drawer rather than from a lifecycle method or
            // event callback of this view, so an explicit render is needed to show the new totals
            // and rows.
            StateHasChanged();
        }

        private async Task OnSave()
        {
            try
            {
                //Synchronize Project Data in the mediatr command
                ProjectDesignReviewPlan.ProjectGhgQuantification.Beef = projectBeefQuantification;

                // The whole beef list is sent under the section "projectGhgQuantification/beef",
                // keyed by the plan Id and its ProjectPeriodId as partition. It is not sent as a
                // single-row change.
                var result = await Mediatr.Send(new EditPdrpRequestCommand()
                {
                    Id = ProjectDesignReviewPlan.Id,
                    PartitionId = ProjectDesignReviewPlan.ProjectPeriodId,
                    Data = new("ProjectBeefQuantification", ProjectDesignReviewPlan.ProjectGhgQuantification.Beef),
                    Section = "projectGhgQuantification/beef"
                });

                if (result.Data.IsSuccess)
                {
                    Toaster.Add("Your changes were submitted.", Severity.Success);
                }
                else
                {
                    // A reply that is not successful is turned into an exception, so it reaches
                    // the same error toast as a failed send. Its message only reaches the console.
                    throw new Exception(result.Data.Message);
                }
            }
            catch (Exception error)
            {
                Console.WriteLine(error);
                Toaster.Add("We were unable to process your submission. Please, try later.", Severity.Error);
            }

            // Editability is recomputed after both success and failure, from the plan's current
            // Status.
            isEditable = ProjectDesignReviewPlan.Status != "approved";
        }

        private async Task NavigateToFormAction()
        {
            // The drawer opens only when a segment follows "/beef/", for example
            // ".../project/beef/abc". The bare "/project/beef" path set by the parent does not
            // match.
            if (NavigationManager.Uri.Contains("/beef/"))
            {
                this.viewBeefEdit = true;
                if (!string.IsNullOrEmpty(GhgId))
                {
                    // The calculation is chosen by matching Id. If none matches, FirstOrDefault
                    // passes null to the drawer, the same value used for the no-Id case.
                    var beefGhg = projectBeefQuantification.Ghg.Where(c => c.Id == GhgId).FirstOrDefault();
                    await BeefViewEdit.PrepareAsync(true, BackTitle, beefGhg, this.Uri, GhgId, true);
                }
                else
                {
                    // With no GhgId the drawer is prepared with no calculation and no Id.
                    await BeefViewEdit.PrepareAsync(true, BackTitle, null, this.Uri, null, true);
                }
            }
        }

        /// <summary>
        /// The drawer submits both new and edited calculations here.
        /// </summary>
        private async Task OnCreateBeef(BeefGhg ghg)
        {
            // A missing Id is filled with a new GUID string, and a missing Status becomes
            // "pending". Values that are already set are kept.
            ghg.Id = String.IsNullOrEmpty(ghg.Id) ? Guid.NewGuid().ToString() : ghg.Id;
            ghg.Status = String.IsNullOrEmpty(ghg.Status) ? "pending" : ghg.Status;

            // A GhgIndex of 0 marks a new calculation. It is appended with index Count + 1, so
            // with three existing rows it gets 4.
            if (ghg.GhgIndex == 0)
            {
                ghg.GhgIndex = projectBeefQuantification.Ghg.Count() + 1;
                projectBeefQuantification.Ghg.Add(ghg);
            }
            else
            {
                // An edited calculation replaces the list entry with the same Id. If the Id is not
                // found, the list is left as it was, but OnSave still runs and resends the current
                // list.
                var indexBeef = projectBeefQuantification.Ghg.FindIndex(d => d.Id == ghg.Id);
                if (indexBeef != -1)
                {
                    projectBeefQuantification.Ghg[indexBeef] = ghg;
                }
            }
            await OnSave();
        }

        /// <summary>
        /// This saves a change made in a single row, but only when a row with that Id exists. An
        /// unknown Id changes nothing and sends nothing.
        /// </summary>
        private async Task OnActiveBeefGhgChange(BeefGhg beefghg)
        {
            var indexBeef = projectBeefQuantification.Ghg.FindIndex(d => d.Id == beefghg.Id);
            if (indexBeef != -1)
            {
                projectBeefQuantification.Ghg[indexBeef] = beefghg;
                await OnSave();
            }
        }
    }
}

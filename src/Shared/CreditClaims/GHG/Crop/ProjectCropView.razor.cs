/*
 * Renders a project's crop greenhouse-gas entries with their total and annual average emissions in
 * tonnes CO2-e, and saves changes to them. PrepareAsync takes the crop quantification from the
 * review plan and, when the current address points below a crop route, opens the CropGhgDrawer for
 * that entry or for a new one. The drawer's OnChange feeds OnCreateCrop, which adds or replaces an
 * entry, and each CropQuantification row's OnActiveChange feeds OnActiveCropGhgChange. Both end in
 * OnSave, which writes the shared list back into the plan, sends it through MediatR as the crop
 * section and reports the outcome in a snackbar.
 */
using System.Globalization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Zaldetor.Model.CFT.Crops;
using Zaldetor.Model.Projects.PDRP;
using Zaldetor.Model.Projects.PDRP.GHG;
using Zaldetor.Web.UI.Commons.Client.Commands;
using Zaldetor.Web.UI.Commons.Client.Helper;
using Zaldetor.Web.UI.Commons.Client.Shared.Misc.BackDrawer;
using Zaldetor.Web.UI.Commons.Client.Units;
using MediatR;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Web.UI.Shared.Constants;
using MudBlazor;

namespace Zaldetor.Web.UI.Commons.Client.Shared.CreditClaims.GHG.Crop
{
    public class ProjectCropView : BaseDrawerComponent
    {
        /// <summary>
        /// Title icons chosen by isOpenPanel: the first is shown while the panel is expanded, the
        /// second while it is collapsed.
        /// </summary>
        private const string CollapseIcon = "<rect fill=\"none\" height=\"24\" width=\"24\"/><path d=\"M22,3.41l-5.29,5.29L20,12h-8V4l3.29,3.29L20.59,2L22,3.41z M3.41,22l5.29-5.29L12,20v-8H4l3.29,3.29L2,20.59L3.41,22z\"/>";
        private const string ExpandIcon = "<rect fill=\"none\" height=\"24\" width=\"24\"/><polygon points=\"21,11 21,3 13,3 16.29,6.29 6.29,16.29 3,13 3,21 11,21 7.71,17.71 17.71,7.71\"/>";

        [Inject] private ISnackbar Toaster { get; set; }
        [Inject] private NavigationManager NavigationManager { get; set; }
        [Inject] private IMediator Mediatr { get; set; }

        public ProjectDesignReviewPlan ProjectDesignReviewPlan { get; set; } = new ProjectDesignReviewPlan();
        public string GhgId { get; set; }

        /// <summary>
        /// After PrepareAsync this is the same object as the plan's ProjectGhgQuantification.Crop,
        /// so edits to its Ghg list change the plan in memory before OnSave sends it.
        /// </summary>
        private ProjectCropQuantification projectCropQuantification = new ProjectCropQuantification();
        /// <summary>
        /// Set by the reference capture on render; NavigateToFormAction calls into it, so
        /// PrepareAsync has to come after the first render.
        /// </summary>
        private CropGhgDrawer CropViewEdit;
        /// <summary>
        /// Route of this view, given to each row as BaseComponent and to the edit drawer during
        /// preparation.
        /// </summary>
        private string Uri = string.Empty;
        private bool isEditable;
        /// <summary>
        /// The panel starts expanded, and the two-way binding keeps this value in step so the title
        /// icon follows the panel.
        /// </summary>
        private bool isOpenPanel = true;
        /// <summary>
        /// Bound to the edit drawer's Open; NavigateToFormAction sets it, and OpenChanged resets it
        /// when the drawer closes.
        /// </summary>
        private bool viewCropEdit;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudGrid>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(grid =>
            {
                grid.OpenComponent<MudItem>(2);
                grid.AddAttribute(3, "lg", 12);
                grid.AddAttribute(4, "ChildContent", (RenderFragment)(item =>
                {
                    item.OpenComponent<MudText>(5);
                    item.AddAttribute(6, "Typo", Typo.h5);
                    item.AddAttribute(7, "ChildContent", (RenderFragment)(text => text.AddMarkupContent(8, "<b>GHG Calculations - Project Crop GHG</b>")));
                    item.CloseComponent();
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
                        // Adds every total_CO2e value of every entry's crop result, rounds the sum
                        // to 2 places and converts it with KgToTonne at 2 places. For example,
                        // entries of 1200.456 and 799.5 sum to 1999.956, which is rounded to
                        // 1999.96 before conversion.
                        var total = WeightUnits.KgToTonne(Math.Round(projectCropQuantification.Ghg.Sum(x => x.CropResult.total_emissions.Sum(a => Convert.ToDouble(a.total_CO2e, CultureInfo.InvariantCulture))), 2), 2);
                        // The annual figure comes from AverageAnnualEmissions on the
                        // quantification and goes through the same rounding and conversion.
                        var annualAverage = WeightUnits.KgToTonne(Math.Round(projectCropQuantification.AverageAnnualEmissions(), 2), 2);

                        RenderEmissionRow(alert, "Total", total);
                        RenderEmissionRow(alert, "Annual Average", annualAverage);
                    }));
                    item.CloseComponent();

                    item.OpenComponent<MudExpansionPanels>(18);
                    item.AddAttribute(19, "Elevation", 0);
                    item.AddAttribute(20, "ChildContent", (RenderFragment)(panels =>
                    {
                        panels.OpenComponent<MudExpansionPanel>(21);
                        panels.AddAttribute(22, "Class", "pa-1");
                        panels.AddAttribute(23, "HideIcon", true);
                        panels.AddAttribute(24, "Expanded", isOpenPanel);
                        panels.AddAttribute(25, "ExpandedChanged", EventCallback.Factory.Create<bool>(this, value => isOpenPanel = value));
                        panels.AddAttribute(26, "TitleContent", (RenderFragment)(title =>
                        {
                            title.OpenElement(27, "div");
                            title.AddAttribute(28, "class", "d-flex align-center");
                            title.OpenComponent<MudText>(29);
                            title.AddAttribute(30, "Typo", Typo.h6);
                            title.AddAttribute(31, "ChildContent", (RenderFragment)(text => text.AddMarkupContent(32, "<b>Annual Average Estimate</b>")));
                            title.CloseComponent();
                            title.OpenComponent<MudIcon>(33);
                            title.AddAttribute(34, "Style", "width: 22.85px; height: 20px;");
                            title.AddAttribute(35, "Icon", isOpenPanel ? CollapseIcon : ExpandIcon);
                            title.AddAttribute(36, "Class", "ml-auto");
                            title.CloseComponent();
                            title.CloseElement();
                        }));
                        panels.AddAttribute(37, "ChildContent", (RenderFragment)(panel =>
                        {
                            // A 1-based display position used in each row's breadcrumb title and
                            // Index; it is unrelated to GhgIndex. With three entries the titles
                            // end in 1, 2 and 3.
                            int index = 0;
                            foreach (var ghg in projectCropQuantification.Ghg)
                            {
                                index++;
                                panel.OpenComponent<CropQuantification>(38);
                                panel.AddAttribute(39, "YearOption", "project");
                                panel.AddAttribute(40, "BackTitle", $"{BackTitle} / Project / Crop GHG Quantification {index}");
                                // Rows are always read-only here; changes reach this view only
                                // through OnActiveChange.
                                panel.AddAttribute(41, "IsEditable", false);
                                panel.AddAttribute(42, "ProjectDesignReviewPlan", ProjectDesignReviewPlan);
                                panel.AddAttribute(43, "UseDefaultBaseUri", true);
                                panel.AddAttribute(44, "BaseComponent", Uri);
                                panel.AddAttribute(45, "Index", index);
                                panel.AddAttribute(46, "CropGhg", ghg);
                                panel.AddAttribute(47, "OnActiveChange", EventCallback.Factory.Create<CropGhg>(this, OnActiveCropGhgChange));
                                panel.AddAttribute(48, "OnCloseDrawerEvent", EventCallback.Factory.Create(this, () => OnCloseDrawerEvent.InvokeAsync()));
                                panel.CloseComponent();
                            }
                        }));
                        panels.CloseComponent();
                    }));
                    item.CloseComponent();
                }));
                grid.CloseComponent();
            }));
            builder.CloseComponent();

            // One edit drawer sits beside the grid and starts in Create mode; the entry it saves
            // comes back through OnChange to OnCreateCrop.
            builder.OpenComponent<CropGhgDrawer>(49);
            builder.AddAttribute(50, "YearOption", "project");
            builder.AddAttribute(51, "ProjectDesignReviewPlan", ProjectDesignReviewPlan);
            builder.AddAttribute(52, "FormAction", FormAction.Create);
            builder.AddAttribute(53, "OnChange", EventCallback.Factory.Create<CropGhg>(this, OnCreateCrop));
            builder.AddAttribute(54, "Open", viewCropEdit);
            builder.AddAttribute(55, "OpenChanged", EventCallback.Factory.Create<bool>(this, value => viewCropEdit = value));
            builder.AddComponentReferenceCapture(56, component => CropViewEdit = (CropGhgDrawer)component);
            builder.CloseComponent();
        }

        /// <summary>
        /// Writes one row in the alert: the label in bold, then the value in bold followed by
        /// tCO2-e with a subscript 2. The value is added as plain content, so it appears in its
        /// default string form.
        /// </summary>
        private static void RenderEmissionRow(RenderTreeBuilder builder, string label, object value)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "spread-content w-100");
            builder.OpenComponent<MudText>(2);
            builder.AddAttribute(3, "Class", "mb-1");
            builder.AddAttribute(4, "ChildContent", (RenderFragment)(text => text.AddMarkupContent(5, $"<b>{label}</b>")));
            builder.CloseComponent();
            builder.OpenComponent<MudText>(6);
            builder.AddAttribute(7, "Class", "mb-1");
            builder.AddAttribute(8, "ChildContent", (RenderFragment)(text =>
            {
                text.OpenElement(9, "b");
                text.AddContent(10, value);
                text.AddContent(11, " tCO");
                text.AddMarkupContent(12, "<sub>2</sub>-e");
                text.CloseElement();
            }));
            builder.CloseComponent();
            builder.CloseElement();
        }

        /// <summary>
        /// Stores the plan, title, entry id and route, points the list at the plan's crop
        /// quantification and recomputes isEditable before it may open the edit drawer.
        /// StateHasChanged is called because the parent invokes this method directly and not
        /// through an event this component handles.
        /// </summary>
        public async Task PrepareAsync(ProjectDesignReviewPlan projectDesignReviewPlan, string backTitle, string ghgId, string url)
        {
            BackTitle = backTitle;
            ProjectDesignReviewPlan = projectDesignReviewPlan;
            GhgId = ghgId;
            Uri = url;

            projectCropQuantification = ProjectDesignReviewPlan.ProjectGhgQuantification.Crop;
            isEditable = ProjectDesignReviewPlan.Status != "approved";

            await NavigateToFormAction();
            StateHasChanged();
        }

        private async Task NavigateToFormAction()
        {
            // Only an address with a segment after crop opens the drawer. The view's own route
            // ends in "/project/crop" with no trailing slash, so landing on the list leaves the
            // drawer closed.
            if (NavigationManager.Uri.Contains("/crop/"))
            {
                viewCropEdit = true;

                if (!string.IsNullOrEmpty(GhgId))
                {
                    // An id that matches no entry yields null, which is passed to the drawer as
                    // the detail.
                    var detail = projectCropQuantification.Ghg.Where(c => c.Id == GhgId).FirstOrDefault();
                    await CropViewEdit.PrepareAsync(true, BackTitle, detail, Uri, GhgId, true);
                }
                else
                {
                    await CropViewEdit.PrepareAsync(true, BackTitle, null, Uri, null, true);
                }
            }
        }

        private async void OnCreateCrop(CropGhg ghg)
        {
            // A new entry gets a GUID id and the status pending; any id or status the drawer
            // already set is kept.
            ghg.Id = string.IsNullOrEmpty(ghg.Id) ? Guid.NewGuid().ToString() : ghg.Id;
            ghg.Status = string.IsNullOrEmpty(ghg.Status) ? "pending" : ghg.Status;

            // A GhgIndex of 0 is treated as a new entry: it receives the next position, for
            // example 4 when three entries exist, and is appended. Otherwise the entry with the
            // same Id is replaced in place; if none matches, the list is unchanged but is still
            // saved.
            if(ghg.GhgIndex == 0)
            {
                ghg.GhgIndex = projectCropQuantification.Ghg.Count + 1;
                projectCropQuantification.Ghg.Add(ghg);
            }
            else
            {
                var item = projectCropQuantification.Ghg.FindIndex(d => d.Id == ghg.Id);

                if (item != -1)
                {
                    projectCropQuantification.Ghg[item] = ghg;
                }
            }

            await OnSave();
        }

        private async Task OnActiveCropGhgChange(CropGhg cropghg)
        {
            // Toggled entries are matched by Id, and an unknown Id is ignored with no save.
            // StateHasChanged runs after the save so the totals reflect the new state.
            int index = projectCropQuantification.Ghg.FindIndex(d => d.Id == cropghg.Id);
            if (index != -1)
            {
                projectCropQuantification.Ghg[index] = cropghg;
                await OnSave();
                StateHasChanged();
            }
        }

        private async Task OnSave()
        {
            try
            {
                // The whole crop quantification is sent, not only the changed entry, under the key
                // ProjectCropQuantification and the section path projectGhgQuantification/crop.
                ProjectDesignReviewPlan.ProjectGhgQuantification.Crop = projectCropQuantification;

                var response = await Mediatr.Send(new EditPdrpRequestCommand
                {
                    Id = ProjectDesignReviewPlan.Id,
                    PartitionId = ProjectDesignReviewPlan.ProjectPeriodId,
                    Data = new KeyValuePair<string, object>("ProjectCropQuantification", ProjectDesignReviewPlan.ProjectGhgQuantification.Crop),
                    Section = "projectGhgQuantification/crop"
                });

                // A failed response is turned into an exception so that it follows the same path
                // as other errors: it is written to the console and an error snackbar is shown.
                // The in-memory list keeps the change in either case.
                if (response.Data.IsSuccess)
                    Toaster.Add("Your changes were submitted.", Severity.Success);
                else
                    throw new Exception(response.Data.Message);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                Toaster.Add("We were unable to process your submission. Please, try later.", Severity.Error);
            }

            // Recomputed from the plan's Status after every save attempt, whether it succeeded or
            // not.
            isEditable = ProjectDesignReviewPlan.Status != "approved";
        }
    }
}

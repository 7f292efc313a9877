/*
 * Shows a plan's baseline crop GHG entries, taken from BaselineGhgQuantification.Crop, and saves
 * changes to them back to the plan. The entries appear either as one 3-year average list or as
 * three yearly tabs paged five entries at a time. PrepareAsync has to run first: it loads the
 * plan, chooses the lists, slices the first page and, when the current address contains "/crop/",
 * opens the create/edit drawer. Rendering reads the shared fields cropGhg, cropGhgYear2,
 * cropGhgYear3, CountPages and ActivePanelIndex, which TabChanged rewrites. Changes coming back
 * from the drawer or from child CropQuantification components pass through OnCreateCrop or
 * OnActiveCropGhgChange, update baselineCropQuantification in place and end in OnSave, which sends
 * the whole crop section in one command.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Zaldetor.Model.CFT;
using Zaldetor.Model.CFT.Crops;
using Zaldetor.Model.Projects.PDRP;
using Zaldetor.Model.Projects.PDRP.GHG;
using Zaldetor.Web.UI.Commons.Client.Commands;
using Zaldetor.Web.UI.Commons.Client.Helper;
using Zaldetor.Web.UI.Commons.Client.Helpers;
using Zaldetor.Web.UI.Commons.Client.Shared.Misc;
using Zaldetor.Web.UI.Commons.Client.Shared.Misc.BackDrawer;
using Zaldetor.Web.UI.Commons.Client.Units;
using Zaldetor.Web.UI.Shared.Constants;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using System.Linq;

namespace Zaldetor.Web.UI.Commons.Client.Shared.CreditClaims.GHG.Crop;

public class BaselineCropView : BaseDrawerComponent
{
    /// <summary>
    /// Shows the success or failure message after each save in OnSave.
    /// </summary>
    [Inject]
    private ISnackbar Toaster { get; set; }

    [Inject]
    private NavigationManager NavigationManager { get; set; }

    [Inject]
    private IMediator Mediatr { get; set; }

    /// <summary>
    /// Id of the crop entry to open in the drawer when the page is reached through a "/crop/"
    /// address; set by PrepareAsync.
    /// </summary>
    public string GhgId { get; set; }
    public ProjectDesignReviewPlan ProjectDesignReviewPlan { get; set; } = new ProjectDesignReviewPlan();

    /// <summary>
    /// Model for every total, list and save in this component; PrepareAsync replaces it with the
    /// plan's Crop value, and OnSave assigns it back to the plan before sending.
    /// </summary>
    private BaselineCropQuantification baselineCropQuantification = new BaselineCropQuantification();

    /// <summary>
    /// Filled by PrepareAsync only so that NavigateToFormAction can find the entry for GhgId.
    /// Entries are appended and the list is never cleared, so it collects the entries from every
    /// PrepareAsync call on this instance.
    /// </summary>
    private List<CropGhg> allCrops { get; set; } = new List<CropGhg>();

    /// <summary>
    /// In average mode this is the AverageGhg list itself. In yearly mode TabChanged makes it a new
    /// list holding only the current page of Year1.
    /// </summary>
    private List<CropGhg> cropGhg { get; set; } = new List<CropGhg>();
    private List<CropGhg> cropGhgYear2 { get; set; } = new List<CropGhg>();
    private List<CropGhg> cropGhgYear3 { get; set; } = new List<CropGhg>();

    private bool isEditable;
    /// <summary>
    /// Set by the component reference capture in BuildRenderTree, so it has a value only after the
    /// drawer has been rendered.
    /// </summary>
    private CropGhgDrawer CropViewEdit;
    private bool viewCropEdit;

    private bool isOpenYear1 = true;
    private bool isOpenYear2 = true;
    private bool isOpenYear3 = true;
    /// <summary>
    /// One-based page number shared by all three tabs. It is not reset when the tab changes, so the
    /// same page number is applied to whichever year becomes active.
    /// </summary>
    private int CurrentPage = 1;
    private int CountPages;
    private int ActivePanelIndex = 0;
    /// <summary>
    /// "Year N" label of the active tab, written by TabChanged; OnCreateCrop reads it to choose
    /// which year list a new entry joins.
    /// </summary>
    private string year = "Year 1";
    /// <summary>
    /// Base route passed to child components; PrepareAsync replaces an empty value with
    /// "baselineCropQuantification".
    /// </summary>
    private string Uri = "";

    /// <summary>
    /// Builds a heading and the expansion panels inside a grid, then places the drawer outside the
    /// grid. The drawer always receives FormAction.Create, and its Open state is bound both ways to
    /// viewCropEdit.
    /// </summary>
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
                item.AddAttribute(7, "ChildContent", (RenderFragment)(text => text.AddMarkupContent(8, "<b>GHG Calculations - Baseline Crop GHG</b>")));
                item.CloseComponent();
            }));
            grid.CloseComponent();

            grid.OpenComponent<MudItem>(9);
            grid.AddAttribute(10, "lg", 12);
            grid.AddAttribute(11, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<MudExpansionPanels>(12);
                item.AddAttribute(13, "MultiExpansion", true);
                item.AddAttribute(14, "Elevation", 0);
                item.AddAttribute(15, "ChildContent", (RenderFragment)BuildPanels);
                item.CloseComponent();
            }));
            grid.CloseComponent();
        }));
        builder.CloseComponent();

        builder.OpenComponent<CropGhgDrawer>(16);
        builder.AddAttribute(17, "ProjectDesignReviewPlan", ProjectDesignReviewPlan);
        builder.AddAttribute(18, "FormAction", FormAction.Create);
        builder.AddAttribute(19, "OnChange", EventCallback.Factory.Create<CropGhg>(this, OnCreateCrop));
        builder.AddAttribute(20, "Open", viewCropEdit);
        builder.AddAttribute(21, "OpenChanged", EventCallback.Factory.Create<bool>(this, value => viewCropEdit = value));
        // Keeps a reference to the drawer so NavigateToFormAction can call its PrepareAsync
        // directly.
        builder.AddComponentReferenceCapture(22, component => CropViewEdit = (CropGhgDrawer)component);
        builder.CloseComponent();
    }

    /// <summary>
    /// Always renders the summary alert first. Average mode then adds a single panel and returns,
    /// so the tabs and the pagination appear only in yearly mode.
    /// </summary>
    private void BuildPanels(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudAlert>(0);
        builder.AddAttribute(1, "Class", "mud-alert-bg-color mb-5 custom-alert");
        builder.AddAttribute(2, "Style", "width: auto;");
        builder.AddAttribute(3, "Severity", Severity.Error);
        builder.AddAttribute(4, "Icon", SVGConstant.GrowingArea);
        builder.AddAttribute(5, "ChildContent", (RenderFragment)(alert =>
        {
            alert.OpenRegion(6);
            BuildTotalRow(alert, "Total", TotalBaselineCO2());
            alert.CloseRegion();
            alert.OpenRegion(7);
            // The annual figure is rounded to two decimals before KgToTonne is applied, while
            // TotalBaselineCO2 rounds after converting.
            BuildTotalRow(alert, "Annual Average", WeightUnits.KgToTonne(Math.Round(baselineCropQuantification.AnnualEmissions(), 2), 2));
            alert.CloseRegion();
        }));
        builder.CloseComponent();

        if (baselineCropQuantification.UseAverage)
        {
            builder.OpenComponent<MudExpansionPanel>(8);
            builder.AddAttribute(9, "Class", "pa-1");
            builder.AddAttribute(10, "HideIcon", true);
            builder.AddAttribute(11, "Expanded", isOpenYear1);
            builder.AddAttribute(12, "ExpandedChanged", EventCallback.Factory.Create<bool>(this, value => isOpenYear1 = value));
            builder.AddAttribute(13, "TitleContent", (RenderFragment)(title =>
            {
                title.OpenElement(14, "div");
                title.AddAttribute(15, "class", "d-flex align-center");
                title.OpenComponent<MudText>(16);
                title.AddAttribute(17, "Typo", Typo.h6);
                title.AddAttribute(18, "ChildContent", (RenderFragment)(text => text.AddMarkupContent(19, "<b>3-Year Annual Average</b>")));
                title.CloseComponent();
                title.OpenComponent<MudIcon>(20);
                title.AddAttribute(21, "Style", "width: 22.85px; height: 20px;");
                // Chooses between two inline SVG bodies using isOpenYear1, the same flag this
                // panel's ExpandedChanged updates, so the icon follows the expanded state.
                title.AddAttribute(22, "Icon", isOpenYear1
                    ? "<rect fill=\"none\" height=\"24\" width=\"24\"/><path d=\"M22,3.41l-5.29,5.29L20,12h-8V4l3.29,3.29L20.59,2L22,3.41z M3.41,22l5.29-5.29L12,20v-8H4l3.29,3.29L2,20.59L3.41,22z\"/>"
                    : "<rect fill=\"none\" height=\"24\" width=\"24\"/><polygon points=\"21,11 21,3 13,3 16.29,6.29 6.29,16.29 3,13 3,21 11,21 7.71,17.71 17.71,7.71\"/>");
                title.AddAttribute(23, "Class", "ml-auto");
                title.CloseComponent();
                title.CloseElement();
            }));
            builder.AddAttribute(24, "ChildContent", (RenderFragment)(panel =>
            {
                var index = 0;
                // Numbering starts again at 1 on every render and follows list order; it is used
                // in the breadcrumb and as Index, and is separate from the entry's stored
                // GhgIndex.
                foreach (var crop in cropGhg)
                {
                    index++;
                    panel.OpenRegion(25);
                    BuildCropQuantification(panel, "annualAverage", $"{BackTitle} / Annual Average / Crop GHG Quantification {index}", index, crop);
                    panel.CloseRegion();
                }
            }));
            builder.CloseComponent();
            return;
        }

        builder.OpenComponent<MudTabs>(26);
        builder.AddAttribute(27, "ActivePanelIndex", ActivePanelIndex);
        builder.AddAttribute(28, "Elevation", 0);
        builder.AddAttribute(29, "ActivePanelIndexChanged", EventCallback.Factory.Create<int>(this, TabChanged));
        builder.AddAttribute(30, "ChildContent", (RenderFragment)(tabs =>
        {
            tabs.OpenRegion(31);
            BuildYearTab(tabs, "Year 1", cropGhg);
            tabs.CloseRegion();
            tabs.OpenRegion(32);
            BuildYearTab(tabs, "Year 2", cropGhgYear2);
            tabs.CloseRegion();
            tabs.OpenRegion(33);
            BuildYearTab(tabs, "Year 3", cropGhgYear3);
            tabs.CloseRegion();
        }));
        builder.CloseComponent();

        builder.OpenElement(34, "div");
        builder.AddAttribute(35, "class", "d-flex flex-column align-center mt-4");
        builder.OpenComponent<MudPagination>(36);
        builder.AddAttribute(37, "Selected", CurrentPage);
        builder.AddAttribute(38, "SelectedChanged", EventCallback.Factory.Create<int>(this, CurrentPageChanged));
        builder.AddAttribute(39, "Rectangular", true);
        builder.AddAttribute(40, "Variant", Variant.Outlined);
        // CountPages is computed by TabChanged for the active year only.
        builder.AddAttribute(41, "Count", CountPages);
        builder.CloseComponent();
        builder.CloseElement();
    }

    /// <summary>
    /// Receives only the current page slice in crops. The header total, however, is summed over the
    /// full year list chosen from yearText, and any text other than "Year 1" or "Year 2" selects
    /// Year3.
    /// </summary>
    private void BuildYearTab(RenderTreeBuilder builder, string yearText, List<CropGhg> crops)
    {
        builder.OpenComponent<MudTabPanel>(0);
        builder.AddAttribute(1, "Text", yearText);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(panel =>
        {
            panel.OpenComponent<MudPaper>(3);
            panel.AddAttribute(4, "Elevation", 0);
            panel.AddAttribute(5, "Class", "mt-4 p-4");
            panel.AddAttribute(6, "ChildContent", (RenderFragment)(paper =>
            {
                if (crops.Any())
                {
                    paper.OpenComponent<MudAlert>(7);
                    paper.AddAttribute(8, "Class", "mud-alert-bg-color align-center mb-5 custom-alert custom-alert-message");
                    paper.AddAttribute(9, "Style", "width: auto;");
                    paper.AddAttribute(10, "Severity", Severity.Error);
                    paper.AddAttribute(11, "Icon", SVGConstant.GrowingArea);
                    paper.AddAttribute(12, "ChildContent", (RenderFragment)(alert =>
                    {
                        // Adds every total_CO2e value of every entry in the full year. For
                        // example, entries with results of 1000 and 500 give 1500, which is then
                        // rounded and passed to KgToTonne.
                        var total = (yearText switch { "Year 1" => baselineCropQuantification.Year1, "Year 2" => baselineCropQuantification.Year2, _ => baselineCropQuantification.Year3 }).Sum(x => x.CropResult.total_emissions.Sum(a => a.total_CO2e));
                        BuildTotalRow(alert, $"{yearText} Total", WeightUnits.KgToTonne(Math.Round(total, 2), 2));
                    }));
                    paper.CloseComponent();

                    // Numbers start again at 1 on each page, so the first entry on page 2 is shown
                    // as number 1.
                    var index = 0;
                    foreach (var crop in crops)
                    {
                        index++;
                        paper.OpenRegion(13);
                        BuildCropQuantification(paper, yearText, $"{BackTitle} / {yearText} / Crop GHG Quantification {index}", index, crop);
                        paper.CloseRegion();
                    }
                }
                else
                {
                    paper.OpenComponent<NothingHere>(14);
                    paper.AddAttribute(15, "Text", "No records provided yet...");
                    paper.CloseComponent();
                }
            }));
            panel.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Lays out the label and the value on one row, both in bold, and appends the tCO2-e unit with
    /// a subscript 2.
    /// </summary>
    private static void BuildTotalRow(RenderTreeBuilder builder, string label, double value)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "spread-content w-100");
        builder.OpenComponent<MudText>(2);
        builder.AddAttribute(3, "Class", "mb-1");
        builder.AddAttribute(4, "ChildContent", (RenderFragment)(text =>
        {
            text.OpenElement(5, "b");
            text.AddContent(6, label);
            text.CloseElement();
        }));
        builder.CloseComponent();
        builder.OpenComponent<MudText>(7);
        builder.AddAttribute(8, "Class", "mb-1");
        builder.AddAttribute(9, "ChildContent", (RenderFragment)(text =>
        {
            text.OpenElement(10, "b");
            text.AddContent(11, value);
            text.AddContent(12, " tCO");
            text.AddMarkupContent(13, "<sub>2</sub>-e");
            text.CloseElement();
        }));
        builder.CloseComponent();
        builder.CloseElement();
    }

    /// <summary>
    /// Children are always created with IsEditable false, whatever the isEditable field holds.
    /// Their active-change events go to OnActiveCropGhgChange, and their close event is passed on
    /// to OnCloseDrawerEvent.
    /// </summary>
    private void BuildCropQuantification(RenderTreeBuilder builder, string yearOption, string backTitle, int index, CropGhg crop)
    {
        builder.OpenComponent<CropQuantification>(0);
        builder.AddAttribute(1, "YearOption", yearOption);
        builder.AddAttribute(2, "BackTitle", backTitle);
        builder.AddAttribute(3, "IsEditable", false);
        builder.AddAttribute(4, "ProjectDesignReviewPlan", ProjectDesignReviewPlan);
        builder.AddAttribute(5, "UseDefaultBaseUri", true);
        builder.AddAttribute(6, "BaseComponent", Uri);
        builder.AddAttribute(7, "Index", index);
        builder.AddAttribute(8, "CropGhg", crop);
        builder.AddAttribute(9, "OnActiveChange", EventCallback.Factory.Create<CropGhg>(this, OnActiveCropGhgChange));
        builder.AddAttribute(10, "OnCloseDrawerEvent", EventCallback.Factory.Create(this, async () => await OnCloseDrawerEvent.InvokeAsync()));
        builder.CloseComponent();
    }

    /// <summary>
    /// The order matters: allCrops must be filled before NavigateToFormAction searches it, and the
    /// page slice has to be built before the final StateHasChanged renders it.
    /// </summary>
    public async Task PrepareAsync(ProjectDesignReviewPlan projectDesignReviewPlan, string backTitle, string ghgId, string url)
    {
        BackTitle = backTitle;
        ProjectDesignReviewPlan = projectDesignReviewPlan;
        GhgId = ghgId;
        Uri = string.IsNullOrEmpty(url) ? "baselineCropQuantification" : url;

        baselineCropQuantification = ProjectDesignReviewPlan.BaselineGhgQuantification.Crop;

        if (baselineCropQuantification.UseAverage)
        {
            cropGhg = baselineCropQuantification.AverageGhg;
            allCrops.AddRange(cropGhg);
        }
        else
        {
            cropGhg = baselineCropQuantification.Year1;
            allCrops.AddRange(cropGhg);

            cropGhgYear2 = baselineCropQuantification.Year2;
            allCrops.AddRange(cropGhgYear2);

            cropGhgYear3 = baselineCropQuantification.Year3;
            allCrops.AddRange(cropGhgYear3);

            // Shows the first tab and replaces cropGhg with the current page of Year1; CurrentPage
            // keeps its value.
            TabChanged(0);
        }

        // Any status other than exactly "approved" counts as editable; the comparison is
        // case-sensitive.
        isEditable = ProjectDesignReviewPlan.Status != "approved";

        await NavigateToFormAction();

        StateHasChanged();
    }

    /// <summary>
    /// Stores the chosen page, then rebuilds the active tab's slice and page count.
    /// </summary>
    private void CurrentPageChanged(int page)
    {
        CurrentPage = page;
        TabChanged(ActivePanelIndex);
    }

    /// <summary>
    /// Sets the active tab and year label, then slices that year's full list. For example, 12
    /// entries give Ceiling(12/5) = 3 pages, and page 3 takes Skip(10).Take(5), which is 2 entries.
    /// An empty year still reports 1 page. The other years keep their previous slices, and an index
    /// outside 0–2 changes only ActivePanelIndex and year.
    /// </summary>
    private void TabChanged(int index)
    {
        ActivePanelIndex = index;
        year = $"Year {index + 1}";
        switch (index)
        {
            case 0:
                if (baselineCropQuantification.Year1.Any())
                {
                    // The cast to decimal avoids integer division: 12/5 as integers would give 2
                    // and lose the third page.
                    CountPages = (int)Math.Ceiling(baselineCropQuantification.Year1.Count() / (decimal)5);
                }
                else
                {
                    CountPages = 1;
                }
                cropGhg = baselineCropQuantification.Year1.Skip((CurrentPage - 1) * 5).Take(5).ToList();
                break;
            case 1:
                if (baselineCropQuantification.Year2.Any())
                {
                    CountPages = (int)Math.Ceiling(baselineCropQuantification.Year2.Count() / (decimal)5);
                }
                else
                {
                    CountPages = 1;
                }
                cropGhgYear2 = baselineCropQuantification.Year2.Skip((CurrentPage - 1) * 5).Take(5).ToList();
                break;
            case 2:
                if (baselineCropQuantification.Year3.Any())
                {
                    CountPages = (int)Math.Ceiling(baselineCropQuantification.Year3.Count() / (decimal)5);
                }
                else
                {
                    CountPages = 1;
                }
                cropGhgYear3 = baselineCropQuantification.Year3.Skip((CurrentPage - 1) * 5).Take(5).ToList();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Opens the drawer only when the full current address contains "/crop/". With a GhgId it
    /// passes the first matching entry from allCrops, or null when there is no match; without one
    /// it passes null for both the entry and the id.
    /// </summary>
    private async Task NavigateToFormAction()
    {
        if (NavigationManager.Uri.Contains("/crop/"))
        {
            viewCropEdit = true;

            if (!string.IsNullOrEmpty(GhgId))
            {
                var ghg = allCrops.Where(c => c.Id == GhgId).FirstOrDefault();
                await CropViewEdit.PrepareAsync(true, BackTitle, ghg, Uri, GhgId, true);
            }
            else
            {
                await CropViewEdit.PrepareAsync(true, BackTitle, null, Uri, null, true);
            }
        }
    }

    /// <summary>
    /// Uses the first selected value only; a null or unrecognised value leaves cropGhg unchanged. A
    /// recognised value sets cropGhg to the full year list rather than a page slice.
    /// </summary>
    private void OnYearChanged(IEnumerable<string> value)
    {
        var years = value.FirstOrDefault();

        switch (years)
        {
            case "Year 1":
                cropGhg = baselineCropQuantification.Year1;
                break;
            case "Year 2":
                cropGhg = baselineCropQuantification.Year2;
                break;
            case "Year 3":
                cropGhg = baselineCropQuantification.Year3;
                break;
        }

        StateHasChanged();
    }

    /// <summary>
    /// Switches between average and yearly mode. Yearly mode rebuilds the slice for the current tab
    /// and page, while average mode shows AverageGhg directly.
    /// </summary>
    public void ShowCropQuantification(bool value)
    {
        baselineCropQuantification.UseAverage = value;

        if (baselineCropQuantification.UseAverage)
        {
            cropGhg = baselineCropQuantification.AverageGhg;
        }
        else
        {
            TabChanged(ActivePanelIndex);
        }

        StateHasChanged();
    }

    /// <summary>
    /// Drawer callback. An entry with an empty Id is treated as new: it gets a new Guid,
    /// "inProgress" if it has no status, and a GhgIndex of the next position when its GhgIndex is 0
    /// (for example, Year2 with 4 entries gives 5), and is then saved. An entry that already has an
    /// Id goes through OnActiveCropGhgChange.
    /// </summary>
    private async void OnCreateCrop(CropGhg ghg)
    {
        if (string.IsNullOrEmpty(ghg.Id))
        {
            ghg.Id = string.IsNullOrEmpty(ghg.Id) ? Guid.NewGuid().ToString() : ghg.Id;
            ghg.Status = string.IsNullOrEmpty(ghg.Status) ? "inProgress" : ghg.Status;

            if (ghg.GhgIndex == 0)
            {
                if (baselineCropQuantification.UseAverage)
                {
                    ghg.GhgIndex = baselineCropQuantification.AverageGhg.Count + 1;
                    baselineCropQuantification.AverageGhg.Add(ghg);
                }
                else
                {
                    // The target list follows the active tab label. If year matches none of the
                    // three labels, nothing is added, but the save below still runs.
                    switch (year)
                    {
                        case "Year 1":
                            ghg.GhgIndex = baselineCropQuantification.Year1.Count + 1;
                            baselineCropQuantification.Year1.Add(ghg);
                            break;
                        case "Year 2":
                            ghg.GhgIndex = baselineCropQuantification.Year2.Count + 1;
                            baselineCropQuantification.Year2.Add(ghg);
                            break;
                        case "Year 3":
                            ghg.GhgIndex = baselineCropQuantification.Year3.Count + 1;
                            baselineCropQuantification.Year3.Add(ghg);
                            break;
                    }
                    // Rebuilds the active tab's slice so the new entry appears if it falls on the
                    // current page.
                    TabChanged(ActivePanelIndex);
                }
            }
            else
            {
                var index = cropGhg.FindIndex((CropGhg d) => d.Id == ghg.Id);
                if (index != -1)
                {
                    cropGhg[index] = ghg;
                }
            }

            await OnSaveGhg();
        }
        else
        {
            await OnActiveCropGhgChange(ghg);
        }
    }

    /// <summary>
    /// Uses the average list only when average mode is on and AverageGhg has entries; otherwise it
    /// sums all three years. The sum is converted by KgToTonne and then rounded to two decimals.
    /// </summary>
    private double TotalBaselineCO2()
    {
        var total_emissions = 0.0;

        if (baselineCropQuantification.UseAverage && baselineCropQuantification.AverageGhg.Any())
        {
            total_emissions += baselineCropQuantification.AverageGhg.Sum(x => x.CropResult.total_emissions.Sum(a => a.total_CO2e));
        }
        else
        {
            total_emissions += baselineCropQuantification.Year1.Sum(x => x.CropResult.total_emissions.Sum(a => a.total_CO2e));
            total_emissions += baselineCropQuantification.Year2.Sum(x => x.CropResult.total_emissions.Sum(a => a.total_CO2e));
            total_emissions += baselineCropQuantification.Year3.Sum(x => x.CropResult.total_emissions.Sum(a => a.total_CO2e));
        }

        return Math.Round(WeightUnits.KgToTonne(total_emissions, 2), 2);
    }

    /// <summary>
    /// Marks the entry "pending" before looking for it, so its status changes even when no matching
    /// Id is found, and in that case nothing is saved or re-rendered.
    /// </summary>
    private async Task OnActiveCropGhgChange(CropGhg cropghg)
    {
        cropghg.Status = "pending";

        // Because ?? binds tighter than ?:, the fallback to cropGhg applies only in yearly mode.
        // In that mode the first full year list containing the Id is chosen, so the change lands
        // in the model and not just in a page slice.
        var ghgs = baselineCropQuantification.UseAverage ? cropGhg : new[] { baselineCropQuantification.Year1, baselineCropQuantification.Year2, baselineCropQuantification.Year3 }.FirstOrDefault(y => y.Exists(d => d.Id == cropghg.Id)) ?? cropGhg;
        var index = ghgs.FindIndex((CropGhg d) => d.Id == cropghg.Id);
        if (index != -1)
        {
            ghgs[index] = cropghg;
            await OnSaveGhg();
            StateHasChanged();
        }
    }

    /// <summary>
    /// In average mode, copies cropGhg back into AverageGhg before saving, so whatever list cropGhg
    /// currently points to becomes the saved average list.
    /// </summary>
    private async Task OnSaveGhg()
    {
        if (baselineCropQuantification.UseAverage)
        {
            baselineCropQuantification.AverageGhg = cropGhg;
        }

        await OnSave();
    }

    /// <summary>
    /// Sends the whole crop object under the key "BaselineCropQuantification" for the
    /// "baselineGhgQuantification/crop" section of the plan's partition. A failed response and a
    /// thrown exception both end in the same error message, and isEditable is recomputed in every
    /// case.
    /// </summary>
    private async Task OnSave()
    {
        try
        {
            ProjectDesignReviewPlan.BaselineGhgQuantification.Crop = baselineCropQuantification;

            var response = await Mediatr.Send(new EditPdrpRequestCommand
            {
                Id = ProjectDesignReviewPlan.Id,
                PartitionId = ProjectDesignReviewPlan.ProjectPeriodId,
                Data = new KeyValuePair<string, object>("BaselineCropQuantification", ProjectDesignReviewPlan.BaselineGhgQuantification.Crop),
                Section = "baselineGhgQuantification/crop"
            });

            if (response.Data.IsSuccess)
            {
                Toaster.Add("Your changes were submitted.", Severity.Success);
            }
            else
            {
                // Thrown inside the try so the same catch handles it: the response's own message
                // is only written to the console, and the user sees the generic error message.
                throw new Exception(response.Data.Message);
            }
        }
        catch (Exception ex)
        {
            System.Console.WriteLine(ex);
            Toaster.Add("We were unable to process your submission. Please, try later.", Severity.Error);
        }
        finally
        {
            isEditable = ProjectDesignReviewPlan.Status != "approved";
        }
    }
}

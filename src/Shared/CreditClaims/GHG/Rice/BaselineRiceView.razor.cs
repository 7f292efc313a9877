/*
 * Shows the baseline rice GHG quantification records of a project design review plan and lets new
 * records be added and existing ones re-submitted. PrepareAsync must run first: it loads the
 * plan's rice data, fills the per-year or average lists and may open the RiceGhgDrawer for a deep
 * link. In average mode every average record is listed under one expansion panel. Otherwise three
 * year tabs share one paginator that shows five records per page. Records coming back from the
 * drawer or from a child RiceQuantification are written into the shared quantification object,
 * which OnSave sends back through the mediator.
 */
using System.Globalization;
using Zaldetor.Model.CFT.Rices;
using Zaldetor.Model.Projects.PDRP.GHG;
using Zaldetor.Web.UI.Commons.Client.Commands;
using Zaldetor.Web.UI.Commons.Client.Helper;
using Zaldetor.Web.UI.Commons.Client.Shared.Misc.BackDrawer;
using Zaldetor.Web.UI.Commons.Client.Units;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;
using MudBlazor;
using Flurl;
using Zaldetor.Web.UI.Shared.Constants;
using Zaldetor.Web.UI.Commons.Client.Shared.Misc;
using Newtonsoft.Json;

namespace Zaldetor.Web.UI.Commons.Client.Shared.CreditClaims.GHG.Rice;

public class BaselineRiceView : BaseDrawerComponent
{
    /// <summary>
    /// SVG markup for the average panel's header icon while the panel is expanded (isOpenYear1
    /// true).
    /// </summary>
    private const string CollapseIcon = "<rect fill=\"none\" height=\"24\" width=\"24\"/><path d=\"M22,3.41l-5.29,5.29L20,12h-8V4l3.29,3.29L20.59,2L22,3.41z M3.41,22l5.29-5.29L12,20v-8H4l3.29,3.29L2,20.59L3.41,22z\"/>";
    /// <summary>
    /// SVG markup for the same icon while the panel is collapsed.
    /// </summary>
    private const string ExpandIcon = "<rect fill=\"none\" height=\"24\" width=\"24\"/><polygon points=\"21,11 21,3 13,3 16.29,6.29 6.29,16.29 3,13 3,21 11,21 7.71,17.71 17.71,7.71\"/>";

    [Inject] private ISnackbar Toaster { get; set; } = null!;
    [Inject] private NavigationManager NavigationManager { get; set; } = null!;
    [Inject] private MediatR.IMediator Mediatr { get; set; } = null!;

    private bool isEditable;

    public Zaldetor.Model.Projects.PDRP.ProjectDesignReviewPlan ProjectDesignReviewPlan { get; set; } = new();
    /// <summary>
    /// After PrepareAsync this is the same object as the plan's BaselineGhgQuantification.Rice, so
    /// adding to its year lists or toggling UseAverage changes the plan's data before any save.
    /// </summary>
    private BaselineRiceQuantification baselineRiceQuantification = new();

    private bool isOpenYear1 = true;
    private bool isOpenYear2 = true;
    private bool isOpenYear3 = true;
    /// <summary>
    /// One-based page number shared by all three year tabs; TabChanged keeps it when the tab
    /// changes, so a new tab opens on the same page number.
    /// </summary>
    private int CurrentPage = 1;

    /// <summary>
    /// Label of the active year ("Year 1" to "Year 3"); OnCreateRice matches it exactly to choose
    /// which year list gets a new record.
    /// </summary>
    private string year = "Year 1";
    private string Uri = "";

    /// <summary>
    /// Flat list of every record loaded by PrepareAsync, searched only to find the record named by
    /// GhgId for the deep link.
    /// </summary>
    private List<RiceGhg> allRiceGhg { get; set; } = new();

    /// <summary>
    /// Holds the full average list in average mode, otherwise the current five-record page of Year
    /// 1; the Year 2 and Year 3 lists below hold page slices once their tab has been selected.
    /// </summary>
    private List<RiceGhg> riceGhg { get; set; } = new();
    private List<RiceGhg> riceGhgYear2 { get; set; } = new();
    private List<RiceGhg> riceGhgYear3 { get; set; } = new();

    public string GhgId { get; set; }

    /// <summary>
    /// Adds up total_CO2e over every emission entry of every record and passes the kilogram sum to
    /// KgToTonne. Two records with entries of 1200 and 800 kg give 2000 kg before conversion.
    /// </summary>
    private double TotalBaselineCO2()
    {
        var totalCo2e = 0.0;

        // If UseAverage is set but the average list is empty, the sum falls back to all three year
        // lists.
        if (baselineRiceQuantification.UseAverage
            && baselineRiceQuantification.AverageGhg.Any())
        {
            totalCo2e += baselineRiceQuantification.AverageGhg.Sum(x =>
                x.RiceResult.total_emissions.Sum(a => a.total_CO2e)
            );
        }
        else
        {
            totalCo2e += baselineRiceQuantification.Year1.Sum(x =>
                x.RiceResult.total_emissions.Sum(a => a.total_CO2e)
            );

            totalCo2e += baselineRiceQuantification.Year2.Sum(x =>
                x.RiceResult.total_emissions.Sum(a => a.total_CO2e)
            );

            totalCo2e += baselineRiceQuantification.Year3.Sum(x =>
                x.RiceResult.total_emissions.Sum(a => a.total_CO2e)
            );
        }


        return WeightUnits.KgToTonne(totalCo2e, 2);
    }


    /// <summary>
    /// Entry point that loads a plan into the view; it must run after the first render, because the
    /// deep-link step uses the drawer reference captured during rendering.
    /// </summary>
    public async Task PrepareAsync(Zaldetor.Model.Projects.PDRP.ProjectDesignReviewPlan projectDesignReviewPlan, string backTitle,
        string ghgId, string uri)
    {
        BackTitle = backTitle;
        ProjectDesignReviewPlan = projectDesignReviewPlan;
        GhgId = ghgId;
        Uri = uri;

        // Assigned by reference, not copied, so later edits land directly in the plan's object.
        baselineRiceQuantification = ProjectDesignReviewPlan.BaselineGhgQuantification.Rice;

        if (baselineRiceQuantification.UseAverage)
        {
            riceGhg = baselineRiceQuantification.AverageGhg;
            allRiceGhg.AddRange(riceGhg);
        }
        else
        {
            riceGhg = baselineRiceQuantification.Year1;
            allRiceGhg.AddRange(riceGhg);

            riceGhgYear2 = baselineRiceQuantification.Year2;
            allRiceGhg.AddRange(riceGhgYear2);

            riceGhgYear3 = baselineRiceQuantification.Year3;
            allRiceGhg.AddRange(riceGhgYear3);

            // Replaces riceGhg with the first page of Year 1 and sets CountPages. Year 2 and Year
            // 3 keep their full lists until their tab is first selected.
            TabChanged(0);
        }

        // Any status other than "approved" leaves the plan editable; OnSave derives this again
        // after each save.
        isEditable = ProjectDesignReviewPlan.Status != "approved";

        await NavigateToFormAction();

        StateHasChanged();
    }

    /// <summary>
    /// Opens the drawer when the current URL contains "/rice/". With a GhgId it passes the matching
    /// record from allRiceGhg, or null if no record has that Id. Without a GhgId it opens the
    /// drawer empty.
    /// </summary>
    async Task NavigateToFormAction()
    {
        if (NavigationManager.Uri.Contains("/rice/"))
        {
            viewRiceEdit = true;

            if (!string.IsNullOrEmpty(GhgId))
            {
                var ghg = allRiceGhg
                    .Where(c => c.Id == GhgId)
                    .FirstOrDefault();

                await RiceViewEdit.PrepareAsync(true, BackTitle, ghg, Uri, GhgId, true);
            }
            else
            {
                await RiceViewEdit.PrepareAsync(true, BackTitle, null, Uri, null, true);
            }
        }
    }


    /// <summary>
    /// Pagination callback: stores the new page and re-slices whichever year tab is active.
    /// </summary>
    private void CurrentPageChanged(int page)
    {
        CurrentPage = page;
        TabChanged(ActivePanelIndex);
    }

    RiceGhgDrawer RiceViewEdit;
    bool viewRiceEdit = false;
    int CountPages = 0;

    private int ActivePanelIndex = 0;

    /// <summary>
    /// Sets the active tab and re-slices its year list into a five-record page. With 12 records in
    /// Year 1, CountPages is ceil(12 / 5) = 3, and page 3 skips 10 and takes the last 2. An empty
    /// year still reports 1 page, with an empty slice.
    /// </summary>
    private void TabChanged(int index)
    {
        ActivePanelIndex = index;
        // Index 0 gives "Year 1". An index outside 0 to 2 still sets the label, but no case below
        // matches it.
        year = $"Year {index + 1}";

        switch (index)
        {
            case 0:
                // The decimal cast keeps the division from being integer division: 12 / 5 in
                // integers is 2, which would lose the last page.
                CountPages = baselineRiceQuantification.Year1.Any()
                    ? (int)Math.Ceiling((decimal)baselineRiceQuantification.Year1.Count() / 5)
                    : 1;

                riceGhg = baselineRiceQuantification.Year1.Skip((CurrentPage - 1) * 5).Take(5).ToList();

                break;

            case 1:
                CountPages = baselineRiceQuantification.Year2.Any()
                    ? (int)Math.Ceiling((decimal)baselineRiceQuantification.Year2.Count() / 5)
                    : 1;

                riceGhgYear2 = baselineRiceQuantification.Year2.Skip((CurrentPage - 1) * 5).Take(5).ToList();
                break;

            case 2:
                CountPages = baselineRiceQuantification.Year3.Any()
                    ? (int)Math.Ceiling((decimal)baselineRiceQuantification.Year3.Count() / 5)
                    : 1;

                riceGhgYear3 = baselineRiceQuantification.Year3.Skip((CurrentPage - 1) * 5).Take(5).ToList();
                break;
        }
    }

    /// <summary>
    /// Points riceGhg at the whole list of the chosen year, with no paging. An empty selection sets
    /// year to null and leaves riceGhg unchanged, as does any label other than the three listed.
    /// </summary>
    private void OnYearChanged(IEnumerable<string> value)
    {
        var yearSelected = value.FirstOrDefault();
        year = yearSelected;
        switch (yearSelected)
        {
            case "Year 1":
                riceGhg = baselineRiceQuantification.Year1;
                break;
            case "Year 2":
                riceGhg = baselineRiceQuantification.Year2;
                break;
            case "Year 3":
                riceGhg = baselineRiceQuantification.Year3;
                break;
        }

        StateHasChanged();
    }
    

    /// <summary>
    /// Switches between average mode and per-year mode on the shared model object. Average mode
    /// shows the full average list; per-year mode re-slices the active tab.
    /// </summary>
    public void ShowRiceQuantification(bool value)
    {
        baselineRiceQuantification.UseAverage = value;

        if (baselineRiceQuantification.UseAverage)
        {
            riceGhg = baselineRiceQuantification.AverageGhg;
        }
        else
        {
            TabChanged(ActivePanelIndex);
        }

        StateHasChanged();
    }

    

    /// <summary>
    /// Callback from the drawer. A record with no Id is treated as new: it gets a GUID and a
    /// default "inProgress" status, and is then placed and saved. A record that already has an Id
    /// goes through OnActiveRiceGhgChange instead.
    /// </summary>
    private async void OnCreateRice(RiceGhg ghg)
    {
        if (string.IsNullOrEmpty(ghg.Id))
        {
            ghg.Id = !string.IsNullOrEmpty(ghg.Id) ? ghg.Id : Guid.NewGuid().ToString();
            ghg.Status = string.IsNullOrEmpty(ghg.Status)
                                   ? "inProgress"
                                   : ghg.Status;

            // GhgIndex 0 means the record has no position yet. It is appended to the average list
            // or to the list of the current year and numbered Count + 1, so a fifth record added
            // to a Year 2 holding four records gets GhgIndex 5.
            if (ghg.GhgIndex == 0)
            {
                if (baselineRiceQuantification.UseAverage)
                {
                    ghg.GhgIndex = baselineRiceQuantification.AverageGhg.Count + 1;
                    baselineRiceQuantification.AverageGhg.Add(ghg);
                }
                else
                {
                    switch (year)
                    {
                        case "Year 1":
                            {
                                ghg.GhgIndex = baselineRiceQuantification.Year1.Count + 1;
                                baselineRiceQuantification.Year1.Add(ghg);
                                break;
                            }
                        case "Year 2":
                            {
                                ghg.GhgIndex = baselineRiceQuantification.Year2.Count + 1;
                                baselineRiceQuantification.Year2.Add(ghg);
                                break;
                            }
                        case "Year 3":
                            {
                                ghg.GhgIndex = baselineRiceQuantification.Year3.Count + 1;
                                baselineRiceQuantification.Year3.Add(ghg);
                                break;
                            }
                    }
                    // Re-slices the active tab so the new record appears if it falls on the page
                    // being shown.
                    TabChanged(ActivePanelIndex);
                }
            }
            else
            {
                // A record that already has an index replaces the entry with the same Id in
                // riceGhg, if there is one.
                var indexGhg = riceGhg.FindIndex(d => d.Id == ghg.Id);
                if (indexGhg != -1)
                {
                    riceGhg[indexGhg] = ghg;
                }
            }

            await OnSaveGhg();
        }
        else
        {
            await OnActiveRiceGhgChange(ghg);
        }
    }

    /// <summary>
    /// Marks the record "pending" and replaces the entry with the same Id. In year mode it searches
    /// the first year list holding that Id and falls back to riceGhg. Nothing is saved when no
    /// entry matches, though the status was already changed on the passed object.
    /// </summary>
    private async Task OnActiveRiceGhgChange(RiceGhg riceghg)
    {
        riceghg.Status = "pending";
        var ghgs = baselineRiceQuantification.UseAverage ? riceGhg : new[] { baselineRiceQuantification.Year1, baselineRiceQuantification.Year2, baselineRiceQuantification.Year3 }.FirstOrDefault(y => y.Exists(d => d.Id == riceghg.Id)) ?? riceGhg;
        var indexGhg = ghgs.FindIndex(d => d.Id == riceghg.Id);

        if (indexGhg != -1)
        {
            ghgs[indexGhg] = riceghg;
            await OnSaveGhg();
            StateHasChanged();
        }
    }

    /// <summary>
    /// In average mode riceGhg is the list being shown, so it is copied back to AverageGhg before
    /// saving. Year lists are changed in place and need no copy-back.
    /// </summary>
    private async Task OnSaveGhg()
    {
        if (baselineRiceQuantification.UseAverage)
        {
            baselineRiceQuantification.AverageGhg = riceGhg;
        }
        await OnSave();
    }

    /// <summary>
    /// Puts the quantification on the plan and sends only the "baselineGhgQuantification/rice"
    /// section, keyed by plan Id and ProjectPeriodId.
    /// </summary>
    private async Task OnSave()
    {
        try
        {
            ProjectDesignReviewPlan.BaselineGhgQuantification.Rice = baselineRiceQuantification;

            var response = await Mediatr.Send(new EditPdrpRequestCommand
            {
                Id = ProjectDesignReviewPlan.Id,
                PartitionId = ProjectDesignReviewPlan.ProjectPeriodId,
                Data = new("BaselineRiceQuantification", ProjectDesignReviewPlan.BaselineGhgQuantification.Rice),
                Section = "baselineGhgQuantification/rice"
            });

            if (response.Data.IsSuccess)
            {
                Toaster.Add(
                $"Your changes were submitted.",
                Severity.Success);
            }
            else
            {
                // An unsuccessful response is turned into an exception so that it reaches the same
                // catch as transport errors. Both cases end in the error toast.
                throw new Exception(response.Data.Message);
            }

        }
        catch (Exception e)
        {
            Console.WriteLine(e);
            Toaster.Add(
                $"We were unable to process your submission. Please, try later.",
                Severity.Error);
        }

        // Runs after success or failure alike, so the editable flag and the render always follow
        // the plan's current status.
        isEditable = ProjectDesignReviewPlan.Status != "approved";

        StateHasChanged();
    }

    /// <summary>
    /// Builds the markup in code: a heading, the quantification section and the drawer. Sequence
    /// numbers are fixed per builder so Blazor can diff renders. The drawer is always in the tree,
    /// in create mode, with its Open state bound two ways to viewRiceEdit.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudGrid>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(grid =>
        {
            grid.OpenComponent<MudItem>(0);
            grid.AddAttribute(1, "lg", 12);
            grid.AddAttribute(2, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<MudText>(0);
                item.AddAttribute(1, "Typo", Typo.h5);
                item.AddAttribute(2, "ChildContent", (RenderFragment)(text =>
                    text.AddMarkupContent(0, "<b>GHG Calculations - Baseline Rice GHG</b>")));
                item.CloseComponent();
            }));
            grid.CloseComponent();

            grid.OpenComponent<MudItem>(3);
            grid.AddAttribute(4, "lg", 12);
            grid.AddAttribute(5, "ChildContent", (RenderFragment)BuildQuantification);
            grid.CloseComponent();
        }));
        builder.CloseComponent();

        builder.OpenComponent<RiceGhgDrawer>(2);
        builder.AddAttribute(3, "ProjectDesignReviewPlan", ProjectDesignReviewPlan);
        builder.AddAttribute(4, "FormAction", FormAction.Create);
        builder.AddAttribute(5, "OnChange", EventCallback.Factory.Create<RiceGhg>(this, OnCreateRice));
        builder.AddAttribute(6, "Open", viewRiceEdit);
        builder.AddAttribute(7, "OpenChanged", EventCallback.Factory.Create<bool>(this, value => viewRiceEdit = value));
        // Supplies RiceViewEdit, which NavigateToFormAction needs; it is only set once this render
        // has run.
        builder.AddComponentReferenceCapture(8, reference => RiceViewEdit = (RiceGhgDrawer)reference);
        builder.CloseComponent();
    }

    /// <summary>
    /// Draws the totals alert, then either the single average panel or the year tabs with their
    /// shared paginator. Both totals are recomputed on every render.
    /// </summary>
    private void BuildQuantification(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudExpansionPanels>(0);
        builder.AddAttribute(1, "MultiExpansion", true);
        builder.AddAttribute(2, "Elevation", 0);
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(panels =>
        {
            panels.AddContent(0, TotalAlert("mud-alert-bg-color mb-5 custom-alert", totals =>
            {
                totals.AddContent(0, TotalRow("Total", TotalBaselineCO2()));
                totals.AddContent(1, TotalRow("Annual Average",
                    WeightUnits.KgToTonne(baselineRiceQuantification.AnnualEmissions(), 2)));
            }));

            if (baselineRiceQuantification.UseAverage)
            {
                panels.OpenComponent<MudExpansionPanel>(1);
                panels.AddAttribute(2, "Class", "pa-1");
                panels.AddAttribute(3, "HideIcon", true);
                panels.AddAttribute(4, "Expanded", isOpenYear1);
                panels.AddAttribute(5, "ExpandedChanged", EventCallback.Factory.Create<bool>(this, value => isOpenYear1 = value));
                panels.AddAttribute(6, "TitleContent", (RenderFragment)(title =>
                {
                    title.OpenElement(0, "div");
                    title.AddAttribute(1, "class", "d-flex align-center");
                    title.OpenComponent<MudText>(2);
                    title.AddAttribute(3, "Typo", Typo.h6);
                    title.AddAttribute(4, "ChildContent", (RenderFragment)(text =>
                        text.AddMarkupContent(0, "<b>3-Year Annual Average</b>")));
                    title.CloseComponent();
                    title.OpenComponent<MudIcon>(5);
                    title.AddAttribute(6, "Style", "width: 22.85px; height: 20px;");
                    // The header icon follows the panel's expanded state, which ExpandedChanged
                    // keeps in isOpenYear1.
                    title.AddAttribute(7, "Icon", isOpenYear1 ? CollapseIcon : ExpandIcon);
                    title.AddAttribute(8, "Class", "ml-auto");
                    title.CloseComponent();
                    title.CloseElement();
                }));
                // The average list is shown whole; no paginator is rendered in this mode.
                panels.AddAttribute(7, "ChildContent", QuantificationList("annualAverage", "Annual Average", riceGhg));
                panels.CloseComponent();
            }
            else
            {
                panels.OpenComponent<MudTabs>(8);
                panels.AddAttribute(9, "ActivePanelIndex", ActivePanelIndex);
                panels.AddAttribute(10, "Elevation", 0);
                // Tab clicks go through TabChanged, which re-slices the newly selected year and
                // recomputes CountPages.
                panels.AddAttribute(11, "ActivePanelIndexChanged", EventCallback.Factory.Create<int>(this, TabChanged));
                panels.AddAttribute(12, "ChildContent", (RenderFragment)(tabs =>
                {
                    tabs.OpenComponent<MudTabPanel>(0);
                    tabs.AddAttribute(1, "Text", "Year 1");
                    tabs.AddAttribute(2, "ChildContent", YearTab("Year 1", riceGhg));
                    tabs.CloseComponent();

                    tabs.OpenComponent<MudTabPanel>(3);
                    tabs.AddAttribute(4, "Text", "Year 2");
                    tabs.AddAttribute(5, "ChildContent", YearTab("Year 2", riceGhgYear2));
                    tabs.CloseComponent();

                    tabs.OpenComponent<MudTabPanel>(6);
                    tabs.AddAttribute(7, "Text", "Year 3");
                    tabs.AddAttribute(8, "ChildContent", YearTab("Year 3", riceGhgYear3));
                    tabs.CloseComponent();
                }));
                panels.CloseComponent();

                // The paginator reads CountPages and CurrentPage, which TabChanged and
                // CurrentPageChanged keep in step with the active tab.
                panels.OpenElement(13, "div");
                panels.AddAttribute(14, "class", "d-flex flex-column align-center mt-4");
                panels.OpenComponent<MudPagination>(15);
                panels.AddAttribute(16, "Selected", CurrentPage);
                panels.AddAttribute(17, "SelectedChanged", EventCallback.Factory.Create<int>(this, CurrentPageChanged));
                panels.AddAttribute(18, "Rectangular", true);
                panels.AddAttribute(19, "Variant", Variant.Outlined);
                panels.AddAttribute(20, "Count", CountPages);
                panels.CloseComponent();
                panels.CloseElement();
            }
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// items is the page slice shown, but the year total is taken over the full list chosen by the
    /// label; any label other than "Year 1" or "Year 2" selects Year 3. An empty slice shows the
    /// NothingHere placeholder instead of a total.
    /// </summary>
    private RenderFragment YearTab(string yearLabel, List<RiceGhg> items) => builder =>
    {
        builder.OpenComponent<MudPaper>(0);
        builder.AddAttribute(1, "Elevation", 0);
        builder.AddAttribute(2, "Class", "mt-4 p-4");
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(paper =>
        {
            if (items.Any())
            {
                // Sums the CO2 field of each emission entry, parsed with the invariant culture so
                // "12.5" reads as 12.5 whatever the browser culture. This is a different field
                // from the total_CO2e used by TotalBaselineCO2.
                var yearTotal = (yearLabel switch { "Year 1" => baselineRiceQuantification.Year1, "Year 2" => baselineRiceQuantification.Year2, _ => baselineRiceQuantification.Year3 }).Sum(x =>
                    x.RiceResult.total_emissions.Sum(a => Convert.ToDouble(a.CO2, CultureInfo.InvariantCulture)));

                paper.AddContent(0, TotalAlert("mud-alert-bg-color align-center mb-5 custom-alert custom-alert-message",
                    TotalRow($"{yearLabel} Total", WeightUnits.KgToTonne(yearTotal, 2))));
                paper.AddContent(1, QuantificationList(yearLabel, yearLabel, items));
            }
            else
            {
                paper.OpenComponent<NothingHere>(2);
                paper.AddAttribute(3, "Text", "No records provided yet...");
                paper.CloseComponent();
            }
        }));
        builder.CloseComponent();
    };

    /// <summary>
    /// Renders one read-only RiceQuantification per record. The index counts from 1 within the list
    /// passed in, so page 2 also starts at 1. Child activation goes to OnActiveRiceGhgChange, and
    /// closing is forwarded to OnCloseDrawerEvent.
    /// </summary>
    private RenderFragment QuantificationList(string yearOption, string yearTitle, List<RiceGhg> items) => builder =>
    {
        var index = 0;
        foreach (var ghg in items)
        {
            index++;
            builder.OpenComponent<RiceQuantification>(0);
            builder.AddAttribute(1, "YearOption", yearOption);
            // Breadcrumb for the child; BackTitle "Plan", title "Year 2" and index 3 give "Plan /
            // Year 2 / Rice GHG Quantification 3".
            builder.AddAttribute(2, "BackTitle", $"{BackTitle} / {yearTitle} / Rice GHG Quantification {index}");
            builder.AddAttribute(3, "IsEditable", false);
            builder.AddAttribute(4, "ProjectDesignReviewPlan", ProjectDesignReviewPlan);
            builder.AddAttribute(5, "UseDefaultBaseUri", true);
            builder.AddAttribute(6, "BaseComponent", Uri);
            builder.AddAttribute(7, "Index", index);
            builder.AddAttribute(8, "RiceGhg", ghg);
            builder.AddAttribute(9, "OnActiveChange", EventCallback.Factory.Create<RiceGhg>(this, OnActiveRiceGhgChange));
            builder.AddAttribute(10, "OnCloseDrawerEvent", EventCallback.Factory.Create(this, () => OnCloseDrawerEvent.InvokeAsync()));
            builder.CloseComponent();
        }
    };

    /// <summary>
    /// Wraps the given content in a MudAlert with the caller's CSS classes, Severity.Error and the
    /// GrowingArea icon.
    /// </summary>
    private static RenderFragment TotalAlert(string cssClass, RenderFragment content) => builder =>
    {
        builder.OpenComponent<MudAlert>(0);
        builder.AddAttribute(1, "Class", cssClass);
        builder.AddAttribute(2, "Style", "width: auto;");
        builder.AddAttribute(3, "Severity", Severity.Error);
        builder.AddAttribute(4, "Icon", SVGConstant.GrowingArea);
        builder.AddAttribute(5, "ChildContent", content);
        builder.CloseComponent();
    };

    /// <summary>
    /// One bold label-and-value row; the value is followed by the unit tCO2-e, with the 2 written
    /// as a subscript in markup.
    /// </summary>
    private static RenderFragment TotalRow(string label, double tonnes) => builder =>
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "spread-content w-100");
        builder.OpenComponent<MudText>(2);
        builder.AddAttribute(3, "Class", "mb-1");
        builder.AddAttribute(4, "ChildContent", (RenderFragment)(text =>
        {
            text.OpenElement(0, "b");
            text.AddContent(1, label);
            text.CloseElement();
        }));
        builder.CloseComponent();
        builder.OpenComponent<MudText>(5);
        builder.AddAttribute(6, "Class", "mb-1");
        builder.AddAttribute(7, "ChildContent", (RenderFragment)(text =>
        {
            text.OpenElement(0, "b");
            text.AddContent(1, tonnes);
            text.AddContent(2, " tCO");
            text.AddMarkupContent(3, "<sub>2</sub>-e");
            text.CloseElement();
        }));
        builder.CloseComponent();
        builder.CloseElement();
    };
}

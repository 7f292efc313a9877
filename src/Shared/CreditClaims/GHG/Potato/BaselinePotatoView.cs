/*
 * Renders the baseline potato GHG section of a project design review plan and saves changes to it.
 * It shows either one list of averaged quantifications or three yearly tabs paged five items at a
 * time. PrepareAsync copies the plan's baseline potato data into local lists and computes the
 * first page of Year 1. It may also open the create/edit drawer when the current URL contains
 * "/potato/". Records created in the drawer or changed in a child quantification are written back
 * into baselinePotatoQuantification. The whole potato section is then sent as an
 * EditPdrpRequestCommand through MediatR.
 */
using System.Globalization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Zaldetor.Model.CFT.Potatos;
using Zaldetor.Model.Projects.PDRP;
using Zaldetor.Model.Projects.PDRP.GHG;
using Zaldetor.Web.UI.Commons.Client.Commands;
using Zaldetor.Web.UI.Commons.Client.Helper;
using Zaldetor.Web.UI.Commons.Client.Shared.Misc;
using Zaldetor.Web.UI.Commons.Client.Shared.Misc.BackDrawer;
using Zaldetor.Web.UI.Shared.Constants;
using MediatR;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace Zaldetor.Web.UI.Commons.Client.Shared.CreditClaims.GHG.Potato;

public class BaselinePotatoView : BaseDrawerComponent
{
    #region Private properties

    /// <summary>
    /// Recomputed from ProjectDesignReviewPlan.Status after preparing and after every save: it is
    /// false only when the status equals "approved".
    /// </summary>
    private bool isEditable;

    /// <summary>
    /// Captured by reference in BuildRenderTree, so it stays null until the component has rendered
    /// once; NavigateToFormAction dereferences it.
    /// </summary>
    private PotatoGhgDrawer PotatoViewEdit;

    /// <summary>
    /// Bound two-way to the drawer's Open parameter; NavigateToFormAction sets it to true to open
    /// the drawer.
    /// </summary>
    private bool viewPotatoEdit;

    /// <summary>
    /// Page count for the active year tab, computed in TabChanged; it is at least 1, even for an
    /// empty year.
    /// </summary>
    private int CountPages;

    /// <summary>
    /// Zero-based index of the selected year tab (0 to 2), also used to derive the year label used
    /// when adding new records.
    /// </summary>
    private int ActivePanelIndex;

    #endregion

    #region Rendering

    /// <summary>
    /// Builds the markup by hand instead of with Razor: a heading and the panels area inside a
    /// MudGrid, then the PotatoGhgDrawer as a sibling after the grid.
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
                item.AddAttribute(2, "ChildContent", (RenderFragment)(text => text.AddMarkupContent(0, "<b>GHG Calculations - Baseline Potato GHG</b>")));
                item.CloseComponent();
            }));
            grid.CloseComponent();

            grid.OpenComponent<MudItem>(3);
            grid.AddAttribute(4, "lg", 12);
            grid.AddAttribute(5, "ChildContent", (RenderFragment)RenderPanels);
            grid.CloseComponent();
        }));
        builder.CloseComponent();

        // The drawer is always configured for creation; whatever it submits goes to
        // OnCreatePotato, which decides between inserting and updating by the record's Id.
        builder.OpenComponent<PotatoGhgDrawer>(2);
        builder.AddAttribute(3, "ProjectDesignReviewPlan", ProjectDesignReviewPlan);
        builder.AddAttribute(4, "FormAction", FormAction.Create);
        builder.AddAttribute(5, "OnChange", EventCallback.Factory.Create<PotatoGhg>(this, OnCreatePotato));
        builder.AddAttribute(6, "Open", viewPotatoEdit);
        builder.AddAttribute(7, "OpenChanged", EventCallback.Factory.Create<bool>(this, value => viewPotatoEdit = value));
        // Reference capture runs during rendering, so PotatoViewEdit is only usable after the
        // first render.
        builder.AddComponentReferenceCapture(8, value => PotatoViewEdit = (PotatoGhgDrawer)value);
        builder.CloseComponent();
    }

    /// <summary>
    /// Always shows the totals alert, then either the averaged panel or the year tabs plus
    /// pagination, depending on UseAverage at render time.
    /// </summary>
    private void RenderPanels(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudExpansionPanels>(0);
        builder.AddAttribute(1, "MultiExpansion", true);
        builder.AddAttribute(2, "Elevation", 0);
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(panels =>
        {
            AddAlert(panels, 0, "mud-alert-bg-color mb-5 custom-alert", alert =>
            {
                AddEmissionRow(alert, 0, "Total", TotalBaselineCO2());
                // AnnualEmissions() is rounded to two decimals before being passed to KgToTonne
                // with a second argument of 2.
                AddEmissionRow(alert, 1, "Annual Average", Units.WeightUnits.KgToTonne(Math.Round(baselinePotatoQuantification.AnnualEmissions(), 2), 2));
            });

            // In average mode only potatoGhg is shown, and it points at AverageGhg; the year tabs
            // and the pager are not rendered at all.
            if (baselinePotatoQuantification.UseAverage)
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
                    title.AddAttribute(4, "ChildContent", (RenderFragment)(text => text.AddMarkupContent(0, "<b>3-Year Annual Average</b>")));
                    title.CloseComponent();
                    title.OpenComponent<MudIcon>(5);
                    title.AddAttribute(6, "Style", "width: 22.85px; height: 20px;");
                    // Swaps between two inline SVG icons according to isOpenYear1, so the icon
                    // follows the panel's expanded state.
                    title.AddAttribute(7, "Icon", isOpenYear1
                        ? "<rect fill=\"none\" height=\"24\" width=\"24\"/><path d=\"M22,3.41l-5.29,5.29L20,12h-8V4l3.29,3.29L20.59,2L22,3.41z M3.41,22l5.29-5.29L12,20v-8H4l3.29,3.29L2,20.59L3.41,22z\"/>"
                        : "<rect fill=\"none\" height=\"24\" width=\"24\"/><polygon points=\"21,11 21,3 13,3 16.29,6.29 6.29,16.29 3,13 3,21 11,21 7.71,17.71 17.71,7.71\"/>");
                    title.AddAttribute(8, "Class", "ml-auto");
                    title.CloseComponent();
                    title.CloseElement();
                }));
                // Passes "annualAverage" as the year option to each child, while the breadcrumb
                // uses "Annual Average".
                panels.AddAttribute(7, "ChildContent", (RenderFragment)(panel => AddQuantifications(panel, 0, potatoGhg, "annualAverage", "Annual Average")));
                panels.CloseComponent();
            }
            else
            {
                // ActivePanelIndexChanged goes to TabChanged, which recomputes the page count and
                // the visible slice for the newly chosen year.
                panels.OpenComponent<MudTabs>(8);
                panels.AddAttribute(9, "ActivePanelIndex", ActivePanelIndex);
                panels.AddAttribute(10, "Elevation", 0);
                panels.AddAttribute(11, "ActivePanelIndexChanged", EventCallback.Factory.Create<int>(this, TabChanged));
                panels.AddAttribute(12, "ChildContent", (RenderFragment)(tabs =>
                {
                    // Each list holds the page last computed by TabChanged for that year, or the
                    // full year list assigned in PrepareAsync if that tab has not been selected
                    // since.
                    AddYearTab(tabs, 0, "Year 1", potatoGhg);
                    AddYearTab(tabs, 1, "Year 2", potatoGhgYear2);
                    AddYearTab(tabs, 2, "Year 3", potatoGhgYear3);
                }));
                panels.CloseComponent();

                panels.OpenElement(13, "div");
                panels.AddAttribute(14, "class", "d-flex flex-column align-center mt-4");
                // Shares one CurrentPage across all three tabs; CountPages reflects only the
                // active tab.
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
    /// OpenRegion gives the tab its own sequence-number space, so the same numbers inside can be
    /// reused for the three calls. The items are the current page of the year.
    /// </summary>
    private void AddYearTab(RenderTreeBuilder builder, int sequence, string yearLabel, List<PotatoGhg> items)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudTabPanel>(0);
        builder.AddAttribute(1, "Text", yearLabel);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(tab =>
        {
            tab.OpenComponent<MudPaper>(0);
            tab.AddAttribute(1, "Elevation", 0);
            tab.AddAttribute(2, "Class", "mt-4 p-4");
            tab.AddAttribute(3, "ChildContent", (RenderFragment)(paper =>
            {
                // An empty page shows the NothingHere placeholder instead of a total and
                // quantifications.
                if (items.Any())
                {
                    AddAlert(paper, 0, "mud-alert-bg-color align-center mb-5 custom-alert custom-alert-message", alert =>
                        AddEmissionRow(alert, 0, $"{yearLabel} Total", YearTotal(yearLabel switch { "Year 1" => baselinePotatoQuantification.Year1, "Year 2" => baselinePotatoQuantification.Year2, _ => baselinePotatoQuantification.Year3 })));
                    AddQuantifications(paper, 1, items, yearLabel, yearLabel);
                }
                else
                {
                    paper.OpenComponent<NothingHere>(2);
                    paper.AddAttribute(3, "Text", "No records provided yet...");
                    paper.CloseComponent();
                }
            }));
            tab.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Emits one read-only PotatoQuantification per item inside a region. The 1-based index
    /// restarts at 1 for each call, so on page 2 the first item is again numbered 1.
    /// </summary>
    private void AddQuantifications(RenderTreeBuilder builder, int sequence, List<PotatoGhg> items, string yearOption, string yearTitle)
    {
        builder.OpenRegion(sequence);
        var index = 0;
        foreach (var item in items)
        {
            index++;
            builder.OpenComponent<PotatoQuantification>(0);
            builder.AddAttribute(1, "YearOption", yearOption);
            // For example, a BackTitle of "Plan" on Year 2 gives "Plan / Year 2 / Potato GHG
            // Quantification 1" for the first item.
            builder.AddAttribute(2, "BackTitle", $"{BackTitle} / {yearTitle} / Potato GHG Quantification {index}");
            builder.AddAttribute(3, "IsEditable", false);
            builder.AddAttribute(4, "ProjectDesignReviewPlan", ProjectDesignReviewPlan);
            builder.AddAttribute(5, "UseDefaultBaseUri", true);
            builder.AddAttribute(6, "BaseComponent", Uri);
            builder.AddAttribute(7, "Index", index);
            builder.AddAttribute(8, "PotatoGhg", item);
            // Edits made inside a child come back through OnActivePotatoGhgChange, which replaces
            // the record by Id and saves.
            builder.AddAttribute(9, "OnActiveChange", EventCallback.Factory.Create<PotatoGhg>(this, OnActivePotatoGhgChange));
            builder.AddAttribute(10, "OnCloseDrawerEvent", EventCallback.Factory.Create(this, async () => await OnCloseDrawerEvent.InvokeAsync()));
            builder.CloseComponent();
        }
        builder.CloseRegion();
    }

    /// <summary>
    /// Wraps the given content in a MudAlert with Severity.Error and the GrowingArea icon; the
    /// region isolates its sequence numbers from the caller's.
    /// </summary>
    private static void AddAlert(RenderTreeBuilder builder, int sequence, string cssClass, RenderFragment content)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudAlert>(0);
        builder.AddAttribute(1, "Class", cssClass);
        builder.AddAttribute(2, "Style", "width: auto;");
        builder.AddAttribute(3, "Severity", Severity.Error);
        builder.AddAttribute(4, "Icon", SVGConstant.GrowingArea);
        builder.AddAttribute(5, "ChildContent", content);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Renders a bold label and a bold value followed by "tCO₂-e", with the 2 emitted as a
    /// subscript via markup.
    /// </summary>
    private static void AddEmissionRow(RenderTreeBuilder builder, int sequence, string label, double value)
    {
        builder.OpenRegion(sequence);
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
            text.AddContent(1, value);
            text.AddContent(2, " tCO");
            text.AddMarkupContent(3, "<sub>2</sub>-e");
            text.CloseElement();
        }));
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseRegion();
    }

    /// <summary>
    /// Sums the CO2 field of every total_emissions entry of every item. CO2 is parsed with the
    /// invariant culture, so a decimal point is expected whatever the user's locale. The sum is
    /// then passed to KgToTonne with 2.
    /// </summary>
    private static double YearTotal(List<PotatoGhg> items)
    {
        return Units.WeightUnits.KgToTonne(items.Sum(x => x.PotatoResult.total_emissions.Sum(a => Convert.ToDouble(a.CO2, CultureInfo.InvariantCulture))), 2);
    }

    #endregion

    #region Public properties

    /// <summary>
    /// Id of the record to open in the drawer when the page URL targets a specific potato entry.
    /// </summary>
    public string GhgId { get; set; }

    #endregion

    #region Private methods

    /// <summary>
    /// Uses total_CO2e, unlike YearTotal, which parses CO2. Averaged data is used only when
    /// UseAverage is set and AverageGhg has items. Otherwise the three years are added together, so
    /// average mode with an empty AverageGhg still shows the yearly sum.
    /// </summary>
    private double TotalBaselineCO2()
    {
        var value = 0.0;
        if (baselinePotatoQuantification.UseAverage && baselinePotatoQuantification.AverageGhg.Any())
        {
            value += baselinePotatoQuantification.AverageGhg.Sum(x => x.PotatoResult.total_emissions.Sum(a => a.total_CO2e));
        }
        else
        {
            value += baselinePotatoQuantification.Year1.Sum(x => x.PotatoResult.total_emissions.Sum(a => a.total_CO2e));
            value += baselinePotatoQuantification.Year2.Sum(x => x.PotatoResult.total_emissions.Sum(a => a.total_CO2e));
            value += baselinePotatoQuantification.Year3.Sum(x => x.PotatoResult.total_emissions.Sum(a => a.total_CO2e));
        }
        return Units.WeightUnits.KgToTonne(value, 2);
    }

    #endregion

    #region Public properties

    /// <summary>
    /// Owns the data being edited; OnSave writes baselinePotatoQuantification back into it before
    /// sending the command.
    /// </summary>
    public ProjectDesignReviewPlan ProjectDesignReviewPlan { get; set; } = new();

    #endregion

    #region Private properties
    /// <summary>
    /// Replaced in PrepareAsync by the plan's own Potato object, so changes to its lists also
    /// change the plan's data.
    /// </summary>
    private BaselinePotatoQuantification baselinePotatoQuantification = new();

    /// <summary>
    /// Expanded state of the average panel; it also selects which icon the panel header shows.
    /// </summary>
    private bool isOpenYear1 = true;

    private bool isOpenYear2 = true;

    private bool isOpenYear3 = true;

    /// <summary>
    /// 1-based page number used by TabChanged to compute the skip, (CurrentPage - 1) * 5.
    /// </summary>
    private int CurrentPage = 1;

    /// <summary>
    /// Label of the active tab, kept in step with ActivePanelIndex by TabChanged; OnCreatePotato
    /// uses it to pick the year list a new record joins.
    /// </summary>
    private string year = "Year 1";

    [Inject] private ISnackbar Toaster { get; set; }

    [Inject] private NavigationManager NavigationManager { get; set; }

    [Inject] private IMediator Mediatr { get; set; }

    /// <summary>
    /// Filled only in PrepareAsync with every record, so NavigateToFormAction can find the record
    /// for GhgId across all years.
    /// </summary>
    private List<PotatoGhg> allPotatos { get; set; } = new();

    /// <summary>
    /// Holds AverageGhg itself in average mode; in yearly mode it holds the current page of Year 1
    /// as a new list.
    /// </summary>
    private List<PotatoGhg> potatoGhg { get; set; } = new();

    private List<PotatoGhg> potatoGhgYear2 { get; set; } = new();

    private List<PotatoGhg> potatoGhgYear3 { get; set; } = new();

    /// <summary>
    /// Passed to each child and to the drawer as the base component address.
    /// </summary>
    private string Uri = "";

    #endregion

    #region Public methods

    /// <summary>
    /// Must run after the first render, because NavigateToFormAction uses the captured drawer
    /// reference. The year lists are assigned by reference first. TabChanged(0) then replaces
    /// potatoGhg with the first page of Year 1, while allPotatos keeps every record for lookup by
    /// Id.
    /// </summary>
    public async Task PrepareAsync(ProjectDesignReviewPlan projectDesignReviewPlan, string backTitle, string ghgId, string uri)
    {
        BackTitle = backTitle;
        ProjectDesignReviewPlan = projectDesignReviewPlan;
        GhgId = ghgId;
        Uri = uri;
        // Assigns the plan's object rather than a copy, so additions made by OnCreatePotato land
        // directly in the plan's lists.
        baselinePotatoQuantification = ProjectDesignReviewPlan.BaselineGhgQuantification.Potato;
        if (baselinePotatoQuantification.UseAverage)
        {
            potatoGhg = baselinePotatoQuantification.AverageGhg;
            allPotatos.AddRange(potatoGhg);
        }
        else
        {
            potatoGhg = baselinePotatoQuantification.Year1;
            allPotatos.AddRange(potatoGhg);

            potatoGhgYear2 = baselinePotatoQuantification.Year2;
            allPotatos.AddRange(potatoGhgYear2);

            potatoGhgYear3 = baselinePotatoQuantification.Year3;
            allPotatos.AddRange(potatoGhgYear3);
            // Starts on the Year 1 tab: it sets year to "Year 1" and computes its page count and
            // first slice.
            TabChanged(0);
        }

        // Any status other than exactly "approved", including null, leaves the view editable.
        isEditable = ProjectDesignReviewPlan.Status != "approved";
        await NavigateToFormAction();
        StateHasChanged();
    }

    #endregion

    #region Private methods

    /// <summary>
    /// Re-slices the active tab for the new page; the other tabs keep their previous slices.
    /// </summary>
    private void CurrentPageChanged(int page)
    {
        CurrentPage = page;
        TabChanged(ActivePanelIndex);
    }

    /// <summary>
    /// Sets the tab label and recomputes paging for one year. Decimal division keeps the fraction
    /// for Math.Ceiling. For example, 12 records give 12 / 5M = 2.4, so 3 pages, and page 3 skips
    /// 10 and takes the last 2. CurrentPage is not reset here, so the page number carries over
    /// between tabs. Indexes outside 0 to 2 change only ActivePanelIndex and year.
    /// </summary>
    private void TabChanged(int index)
    {
        ActivePanelIndex = index;
        year = $"Year {index + 1}";
        switch (index)
        {
            case 0:
                // An empty year still reports one page, so the pager always has something to show.
                if (baselinePotatoQuantification.Year1.Any())
                    CountPages = (int)Math.Ceiling(baselinePotatoQuantification.Year1.Count() / 5M);
                else
                    CountPages = 1;

                // ToList creates a new list, so potatoGhg no longer refers to Year1 itself after
                // this.
                potatoGhg = baselinePotatoQuantification.Year1
                    .Skip((CurrentPage - 1) * 5)
                    .Take(5).ToList();
                break;
            case 1:
                if (baselinePotatoQuantification.Year2.Any())
                    CountPages = (int)Math.Ceiling(baselinePotatoQuantification.Year2.Count() / 5M);
                else
                    CountPages = 1;

                potatoGhgYear2 = baselinePotatoQuantification.Year2
                    .Skip((CurrentPage - 1) * 5)
                    .Take(5).ToList();
                break;
            case 2:
                if (baselinePotatoQuantification.Year3.Any())
                    CountPages = (int)Math.Ceiling(baselinePotatoQuantification.Year3.Count() / 5M);
                else
                    CountPages = 1;

                potatoGhgYear3 = baselinePotatoQuantification.Year3
                    .Skip((CurrentPage - 1) * 5)
                    .Take(5).ToList();
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Opens the drawer only when the current URL contains "/potato/". It is prepared with the
    /// record matching GhgId, or with null for a new entry when GhgId is empty.
    /// </summary>
    private async Task NavigateToFormAction()
    {
        var uri = NavigationManager.Uri;
        if (uri.Contains("/potato/"))
        {
            this.viewPotatoEdit = true;
            if (!string.IsNullOrEmpty(this.GhgId))
            {
                // FirstOrDefault yields null when no record has that Id, and the drawer is then
                // prepared with a null record but the given GhgId.
                var ghg = allPotatos.Where(c => c.Id == this.GhgId).FirstOrDefault();
                await this.PotatoViewEdit.PrepareAsync(true, this.BackTitle, ghg, this.Uri, this.GhgId, true);
            }
            else
            {
                await this.PotatoViewEdit.PrepareAsync(true, this.BackTitle, null, this.Uri, null, true);
            }
        }
    }

    /// <summary>
    /// Points potatoGhg at the full list for the first selected label and re-renders; labels other
    /// than the three years leave it unchanged.
    /// </summary>
    private void OnYearChanged(IEnumerable<string> value)
    {
        var item = value.FirstOrDefault();
        switch (item)
        {
            case "Year 1":
                potatoGhg = baselinePotatoQuantification.Year1;
                break;
            case "Year 2":
                potatoGhg = baselinePotatoQuantification.Year2;
                break;
            case "Year 3":
                potatoGhg = baselinePotatoQuantification.Year3;
                break;
            default:
                break;
        }
        StateHasChanged();
    }
    #endregion

    #region Public methods

    /// <summary>
    /// Switches between averaged and yearly display without saving. Turning yearly mode back on
    /// recomputes the active tab's page, so potatoGhg becomes a slice again.
    /// </summary>
    public void ShowPotatoQuantification(bool value)
    {
        baselinePotatoQuantification.UseAverage = value;
        if (baselinePotatoQuantification.UseAverage)
        {
            potatoGhg = baselinePotatoQuantification.AverageGhg;
        }
        else
        {
            TabChanged(ActivePanelIndex);
        }
        StateHasChanged();
    }

    #endregion

    #region Private methods

    /// <summary>
    /// Receives what the drawer submits. A record without an Id is treated as new and appended to
    /// the matching list before saving; a record with an Id is handed to OnActivePotatoGhgChange as
    /// an update.
    /// </summary>
    private async void OnCreatePotato(PotatoGhg ghg)
    {
        // Inside this branch the Id is empty, so a new GUID string is always assigned.
        if (string.IsNullOrEmpty(ghg.Id))
        {
            ghg.Id = !string.IsNullOrEmpty(ghg.Id) ? ghg.Id : Guid.NewGuid().ToString();
            ghg.Status = string.IsNullOrEmpty(ghg.Status) ? "inProgress" : ghg.Status;
            // A new record with GhgIndex 0 gets the next index of its target list and is appended.
            if (ghg.GhgIndex == 0)
            {
                if (baselinePotatoQuantification.UseAverage)
                {
                    // For example, with 4 averaged records the new one gets GhgIndex 5.
                    ghg.GhgIndex = baselinePotatoQuantification.AverageGhg.Count() + 1;
                    baselinePotatoQuantification.AverageGhg.Add(ghg);
                }
                else
                {
                    // The target year follows the label set by the last TabChanged, that is the
                    // tab active when the drawer was used.
                    switch (year)
                    {
                        case "Year 1":
                            ghg.GhgIndex = baselinePotatoQuantification.Year1.Count() + 1;
                            baselinePotatoQuantification.Year1.Add(ghg);
                            break;
                        case "Year 2":
                            ghg.GhgIndex = baselinePotatoQuantification.Year2.Count() + 1;
                            baselinePotatoQuantification.Year2.Add(ghg);
                            break;
                        case "Year 3":
                            ghg.GhgIndex = baselinePotatoQuantification.Year3.Count() + 1;
                            baselinePotatoQuantification.Year3.Add(ghg);
                            break;
                        default:
                            break;
                    }
                    // Recomputes the page count and slice so the new record shows if it falls on
                    // the current page.
                    TabChanged(ActivePanelIndex);
                }
            }
            else
            {
                // Searches only potatoGhg, which in yearly mode is the current Year 1 page.
                var index = potatoGhg.FindIndex(d => d.Id == ghg.Id);
                if (index != -1)
                {
                    potatoGhg[index] = ghg;
                }
            }

            await OnSaveGhg();
        }
        else
            await OnActivePotatoGhgChange(ghg);
    }

    /// <summary>
    /// Finds the list that holds a record with the same Id, replaces it in place and saves. If no
    /// list holds it, nothing is saved or re-rendered.
    /// </summary>
    private async Task OnActivePotatoGhgChange(PotatoGhg potatoghg)
    {
        // In average mode potatoGhg is AverageGhg itself. In yearly mode the first full year list
        // containing the Id wins, with potatoGhg as the fallback when no year contains it.
        var ghgs = baselinePotatoQuantification.UseAverage ? potatoGhg : new[] { baselinePotatoQuantification.Year1, baselinePotatoQuantification.Year2, baselinePotatoQuantification.Year3 }.FirstOrDefault(y => y.Exists(d => d.Id == potatoghg.Id)) ?? potatoGhg;
        var index = ghgs.FindIndex(d => d.Id == potatoghg.Id);
        if (index != -1)
        {
            ghgs[index] = potatoghg;
            await OnSaveGhg();
            StateHasChanged();
        }
    }

    /// <summary>
    /// In average mode it copies potatoGhg into AverageGhg before the shared save.
    /// </summary>
    private async Task OnSaveGhg()
    {
        if (baselinePotatoQuantification.UseAverage)
        {
            baselinePotatoQuantification.AverageGhg = potatoGhg;
        }

        await OnSave();
    }

    /// <summary>
    /// Writes the local quantification back into the plan and sends only the potato section.
    /// Success shows a confirmation toast. A failed response is turned into an exception so that
    /// it, like any other exception, is logged to the console and shown as an error toast.
    /// </summary>
    private async Task OnSave()
    {
        try
        {
            if (baselinePotatoQuantification.UseAverage)
            {
                baselinePotatoQuantification.AverageGhg = potatoGhg;
            }

            // Copies the working object back onto the plan so the command below serializes the
            // current data.
            ProjectDesignReviewPlan.BaselineGhgQuantification.Potato = baselinePotatoQuantification;

            // The plan Id and ProjectPeriodId identify the record and its partition; Section names
            // the path of the data being replaced.
            var command = new EditPdrpRequestCommand
            {
                Id = ProjectDesignReviewPlan.Id,
                PartitionId = ProjectDesignReviewPlan.ProjectPeriodId,
                Data = new("BaselinePotatoQuantification", ProjectDesignReviewPlan.BaselineGhgQuantification.Potato),
                Section = $"baselineGhgQuantification/potato"
            };

            var response = await Mediatr.Send(command);
            if (response.Data.IsSuccess)
            {
                Toaster.Add("Your changes were submitted.", Severity.Success);
            }
            else
            {
                // Rethrown inside the try so the catch below handles a failed response like any
                // other error.
                throw new Exception(response.Data.Message);
            }
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex);
            Toaster.Add("We were unable to process your submission. Please, try later.", Severity.Error);
        }

        // Runs after success and after failure alike, re-evaluating the editable flag from the
        // plan's current status.
        isEditable = ProjectDesignReviewPlan.Status != "approved";
    }

    #endregion
}

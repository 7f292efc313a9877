/*
 * Renders the baseline livestock GHG section in code and keeps the paged record lists it shows.
 * PrepareAsync must run first. It takes the plan's livestock quantification, fills the average
 * list or the three year lists, pages Year 1, and may open the edit drawer when the address
 * contains /livestock/. Rendering reads those lists to show totals and then either an average
 * panel or three paged year tabs. Edits come back from the drawer or the record cards through
 * OnCreateLivestock and OnActiveLivestockGhgChange, which send the whole livestock section through
 * MediatR.
 */
using System.Globalization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using MediatR;
using Zaldetor.Web.UI.Commons.Client.Shared.Misc;
using Zaldetor.Web.UI.Commons.Client.Units;
using Zaldetor.Web.UI.Commons.Client.Commands;
using Zaldetor.Web.UI.Commons.Client.Helper;
using Zaldetor.Web.UI.Shared.Constants;
using Zaldetor.Model.CFT.OtherLivestock;

namespace Zaldetor.Web.UI.Commons.Client.Shared.CreditClaims.GHG.Livestock
{
    /// <summary>
    /// Builds its markup by hand in BuildRenderTree; all state lives in private fields that
    /// PrepareAsync fills and the handlers below update.
    /// </summary>
    public class BaselineLivestockView : ComponentBase
    {
        /// <summary>
        /// Lays out a heading and the expansion panels, then places the drawer after the grid so it
        /// is in the tree on every render; its reference, captured at sequence 22, is what
        /// NavigateToFormAction calls, so it is null until a first render has run.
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
                    item.AddAttribute(7, "ChildContent", (RenderFragment)(text => text.AddMarkupContent(8, "<b>GHG Calculations - Baseline Livestock GHG</b>")));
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
                    item.AddAttribute(15, "ChildContent", (RenderFragment)RenderQuantifications);
                    item.CloseComponent();
                }));
                grid.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<LivestockGhgDrawer>(16);
            builder.AddAttribute(17, "ProjectDesignReviewPlan", ProjectDesignReviewPlan);
            builder.AddAttribute(18, "FormAction", FormAction.Create);
            // Whatever the drawer saves comes back through OnCreateLivestock.
            builder.AddAttribute(19, "OnChange", EventCallback.Factory.Create<OtherLivestockGhg>(this, OnCreateLivestock));
            // Open is two-way bound: when the drawer closes it sets viewLivestockEdit back to
            // false, so the next render keeps it closed.
            builder.AddAttribute(20, "Open", viewLivestockEdit);
            builder.AddAttribute(21, "OpenChanged", EventCallback.Factory.Create<bool>(this, value => { viewLivestockEdit = value; }));
            builder.AddComponentReferenceCapture(22, value => LivestockViewEdit = (LivestockGhgDrawer)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Shows the grand total and annual average first, then either one average panel or three
        /// paged year tabs, depending on UseAverage at render time.
        /// </summary>
        private void RenderQuantifications(RenderTreeBuilder builder)
        {
            RenderAlert(builder, "mud-alert-bg-color mb-5 custom-alert", alert =>
            {
                RenderEmissionLine(alert, "Total", TotalBaselineCO2());
                // The annual average is rounded to two decimals before the tonne conversion;
                // AnnualEmissions comes from the quantification model itself.
                RenderEmissionLine(alert, "Annual Average", WeightUnits.KgToTonne(Math.Round(baselineLivestockQuantification.AnnualEmissions(), 2), 2));
            });

            // In average mode livestockGhg holds AverageGhg, set by PrepareAsync or
            // ShowLivestockQuantification, so the panel lists those records without paging.
            if (baselineLivestockQuantification.UseAverage)
            {
                builder.OpenComponent<MudExpansionPanel>(50);
                builder.AddAttribute(51, "Class", "pa-1");
                builder.AddAttribute(52, "HideIcon", true);
                builder.AddAttribute(53, "Expanded", isOpenYear1);
                builder.AddAttribute(54, "ExpandedChanged", EventCallback.Factory.Create<bool>(this, value => { isOpenYear1 = value; }));
                builder.AddAttribute(55, "TitleContent", (RenderFragment)(title =>
                {
                    title.OpenElement(56, "div");
                    title.AddAttribute(57, "class", "d-flex align-center");
                    title.OpenComponent<MudText>(58);
                    title.AddAttribute(59, "Typo", Typo.h6);
                    title.AddAttribute(60, "ChildContent", (RenderFragment)(text => text.AddMarkupContent(61, "<b>3-Year Annual Average</b>")));
                    title.CloseComponent();
                    title.OpenComponent<MudIcon>(62);
                    title.AddAttribute(63, "Style", "width: 22.85px; height: 20px;");
                    // The icon markup swaps with the panel's expanded state; isOpenYear1 starts
                    // true, so the panel first renders expanded.
                    title.AddAttribute(64, "Icon", isOpenYear1
                        ? "<rect fill=\"none\" height=\"24\" width=\"24\"/><path d=\"M22,3.41l-5.29,5.29L20,12h-8V4l3.29,3.29L20.59,2L22,3.41z M3.41,22l5.29-5.29L12,20v-8H4l3.29,3.29L2,20.59L3.41,22z\"/>"
                        : "<rect fill=\"none\" height=\"24\" width=\"24\"/><polygon points=\"21,11 21,3 13,3 16.29,6.29 6.29,16.29 3,13 3,21 11,21 7.71,17.71 17.71,7.71\"/>");
                    title.AddAttribute(65, "Class", "ml-auto");
                    title.CloseComponent();
                    title.CloseElement();
                }));
                builder.AddAttribute(66, "ChildContent", (RenderFragment)(panel => RenderLivestockQuantifications(panel, livestockGhg)));
                builder.CloseComponent();
            }
            else
            {
                // Each tab reads its own list field; TabChanged refills only the active one with
                // the current page slice.
                builder.OpenComponent<MudTabs>(67);
                builder.AddAttribute(68, "ActivePanelIndex", ActivePanelIndex);
                builder.AddAttribute(69, "Elevation", 0);
                builder.AddAttribute(70, "ActivePanelIndexChanged", EventCallback.Factory.Create<int>(this, TabChanged));
                builder.AddAttribute(71, "ChildContent", (RenderFragment)(tabs =>
                {
                    RenderYearPanel(tabs, "Year 1", livestockGhg);
                    RenderYearPanel(tabs, "Year 2", livestockGhgYear2);
                    RenderYearPanel(tabs, "Year 3", livestockGhgYear3);
                }));
                builder.CloseComponent();

                builder.OpenElement(72, "div");
                builder.AddAttribute(73, "class", "d-flex flex-column align-center mt-4");
                // One pager serves all three tabs, and CountPages belongs to whichever tab
                // TabChanged handled last.
                builder.OpenComponent<MudPagination>(74);
                builder.AddAttribute(75, "Selected", CurrentPage);
                builder.AddAttribute(76, "SelectedChanged", EventCallback.Factory.Create<int>(this, CurrentPageChanged));
                builder.AddAttribute(77, "Rectangular", true);
                builder.AddAttribute(78, "Variant", Variant.Outlined);
                builder.AddAttribute(79, "Count", CountPages);
                builder.CloseComponent();
                builder.CloseElement();
            }
        }

        /// <summary>
        /// Shows one year tab: a total for all of that year's records and then the cards of the
        /// records passed in, or a placeholder when the list is empty. Because ghgs is a page slice,
        /// the cards cover that page only, while the total covers the whole year; with seven Year 1
        /// records, both pages total records 1 to 7.
        /// </summary>
        private void RenderYearPanel(RenderTreeBuilder builder, string title, List<OtherLivestockGhg> ghgs)
        {
            builder.OpenComponent<MudTabPanel>(40);
            builder.AddAttribute(41, "Text", title);
            builder.AddAttribute(42, "ChildContent", (RenderFragment)(panel =>
            {
                panel.OpenComponent<MudPaper>(43);
                panel.AddAttribute(44, "Elevation", 0);
                panel.AddAttribute(45, "Class", "mt-4 p-4");
                panel.AddAttribute(46, "ChildContent", (RenderFragment)(paper =>
                {
                    // An empty slice also occurs when the current page number is beyond this
                    // year's page count, for example page 3 carried over from a tab with eleven
                    // records into a tab with four.
                    if (ghgs.Any())
                    {
                        RenderAlert(paper, "mud-alert-bg-color align-center mb-5 custom-alert", alert => RenderEmissionLine(alert, "Total " + title, YearTotalCO2(title switch { "Year 1" => baselineLivestockQuantification.Year1, "Year 2" => baselineLivestockQuantification.Year2, _ => baselineLivestockQuantification.Year3 })));
                        RenderLivestockQuantifications(paper, ghgs);
                    }
                    else
                    {
                        paper.OpenComponent<NothingHere>(47);
                        paper.AddAttribute(48, "Text", "No records provided yet...");
                        paper.CloseComponent();
                    }
                }));
                panel.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Shared wrapper for the emission boxes; Severity.Error sets the alert's colour scheme and
        /// the icon is a constant, so only the class and content vary between uses.
        /// </summary>
        private void RenderAlert(RenderTreeBuilder builder, string cssClass, RenderFragment content)
        {
            builder.OpenComponent<MudAlert>(0);
            builder.AddAttribute(1, "Class", cssClass);
            builder.AddAttribute(2, "Style", "width: auto;");
            builder.AddAttribute(3, "Severity", Severity.Error);
            builder.AddAttribute(4, "Icon", SVGConstant.GrowingArea);
            builder.AddAttribute(5, "ChildContent", content);
            builder.CloseComponent();
        }

        /// <summary>
        /// Writes a bold label, then a bold value followed by tCO2-e with the 2 as a subscript; the
        /// double is written in its default string form, so any rounding must happen before the
        /// call.
        /// </summary>
        private void RenderEmissionLine(RenderTreeBuilder builder, string label, double value)
        {
            builder.OpenElement(20, "div");
            builder.AddAttribute(21, "class", "spread-content w-100");
            builder.OpenComponent<MudText>(22);
            builder.AddAttribute(23, "Class", "mb-1");
            builder.AddAttribute(24, "ChildContent", (RenderFragment)(text => text.AddMarkupContent(25, "<b>" + label + "</b>")));
            builder.CloseComponent();
            builder.OpenComponent<MudText>(26);
            builder.AddAttribute(27, "Class", "mb-1");
            builder.AddAttribute(28, "ChildContent", (RenderFragment)(text =>
            {
                text.OpenElement(29, "b");
                text.AddContent(30, value);
                text.AddContent(31, " tCO");
                text.AddMarkupContent(32, "<sub>2</sub>-e");
                text.CloseElement();
            }));
            builder.CloseComponent();
            builder.CloseElement();
        }

        /// <summary>
        /// Adds one read-only card per record and numbers them from 1 in list order, so on a page
        /// slice the numbering restarts at 1 on every page.
        /// </summary>
        private void RenderLivestockQuantifications(RenderTreeBuilder builder, List<OtherLivestockGhg> ghgs)
        {
            int index = 0;
            foreach (var ghg in ghgs)
            {
                index++;
                // Every card uses sequence 100, so on rerender Blazor matches cards by their
                // position in the list.
                builder.OpenComponent<LivestockQuantification>(100);
                builder.AddAttribute(101, "IsEditable", false);
                builder.AddAttribute(102, "ProjectDesignReviewPlan", ProjectDesignReviewPlan);
                builder.AddAttribute(103, "UseDefaultBaseUri", true);
                builder.AddAttribute(104, "BaseComponent", Uri);
                builder.AddAttribute(105, "Index", index);
                builder.AddAttribute(106, "OtherLivestockGhg", ghg);
                // A card's activation request goes to OnActiveLivestockGhgChange, which marks the
                // record pending and saves.
                builder.AddAttribute(107, "OnActiveChange", EventCallback.Factory.Create<OtherLivestockGhg>(this, OnActiveLivestockGhgChange));
                builder.CloseComponent();
            }
        }

        /// <summary>
        /// Sums the CO2 field of every total_emissions entry across all given records, then
        /// converts with KgToTonne at two places; an empty list gives 0.
        /// </summary>
        private double YearTotalCO2(List<OtherLivestockGhg> ghgs)
        {
            return WeightUnits.KgToTonne(ghgs.Sum(x => x.OtherLivestockResult.total_emissions.Sum(a => Convert.ToDouble(a.CO2, CultureInfo.InvariantCulture))), 2);
        }

        /// <summary>
        /// Id of the record to open in the drawer, set by PrepareAsync; when it is null or empty
        /// the drawer opens without a record.
        /// </summary>
        public string GhgId { get; set; }
        /// <summary>
        /// Sums total_CO2e over the full stored lists, not the page slices. In average mode with
        /// records it uses AverageGhg alone. Otherwise, including average mode with no records, it
        /// adds Year1, Year2 and Year3, so records of 100, 200 and 300 across the years give 600
        /// before conversion.
        /// </summary>
        private double TotalBaselineCO2()
        {
            double baseline = 0;

            if (baselineLivestockQuantification.UseAverage &&
                        baselineLivestockQuantification.AverageGhg.Any())
            {
                baseline += baselineLivestockQuantification.AverageGhg.Sum(x => x.OtherLivestockResult.total_emissions.Sum(a => Convert.ToDouble(a.total_CO2e, CultureInfo.InvariantCulture)));
            }
            else
            {
                baseline += baselineLivestockQuantification.Year1.Sum(x => x.OtherLivestockResult.total_emissions.Sum(a => Convert.ToDouble(a.total_CO2e, CultureInfo.InvariantCulture)));
                baseline += baselineLivestockQuantification.Year2.Sum(x => x.OtherLivestockResult.total_emissions.Sum(a => Convert.ToDouble(a.total_CO2e, CultureInfo.InvariantCulture)));
                baseline += baselineLivestockQuantification.Year3.Sum(x => x.OtherLivestockResult.total_emissions.Sum(a => Convert.ToDouble(a.total_CO2e, CultureInfo.InvariantCulture)));
            }
            return WeightUnits.KgToTonne(baseline, 2);
        }

        /// <summary>
        /// Entry point that must run before the view is useful: it stores the plan, the id and the
        /// base address, points the display lists at the plan's livestock data, and may open the
        /// drawer.
        /// </summary>
        public async Task PrepareAsync(Zaldetor.Model.Projects.PDRP.ProjectDesignReviewPlan projectDesignReviewPlan, string ghgId, string uri)
        {
            ProjectDesignReviewPlan = projectDesignReviewPlan;
            GhgId = ghgId;
            Uri = uri;
            // The quantification object is taken by reference from the plan, so changes made
            // through these lists are already in the plan before OnSave sends it.
            baselineLivestockQuantification = ProjectDesignReviewPlan.BaselineGhgQuantification.OtherLivestock;
            if (baselineLivestockQuantification.UseAverage)
            {
                livestockGhg = baselineLivestockQuantification.AverageGhg;
                // addLivestocks collects every record for the id lookup in NavigateToFormAction;
                // each call appends again, and the lookup takes the first match.
                addLivestocks.AddRange(livestockGhg);
            }
            else
            {
                livestockGhg = baselineLivestockQuantification.Year1;
                addLivestocks.AddRange(livestockGhg);

                livestockGhgYear2 = baselineLivestockQuantification.Year2;
                addLivestocks.AddRange(livestockGhgYear2);

                livestockGhgYear3 = baselineLivestockQuantification.Year3;
                addLivestocks.AddRange(livestockGhgYear3);

                // Replaces the Year 1 list with its first page slice and sets CountPages; Year 2
                // and Year 3 keep their full lists until their tab is selected.
                TabChanged(0);
            }
            // Any status other than exactly approved counts as editable.
            isEditable = ProjectDesignReviewPlan.Status != "approved";

            // Runs before StateHasChanged so that the drawer's open flag is part of the next
            // render.
            await NavigateToFormAction();
            StateHasChanged();
        }

        /// <summary>
        /// Keeps the new page and re-slices only the active tab; the other tabs' lists stay as they
        /// were.
        /// </summary>
        private void CurrentPageChanged(int page)
        {
            CurrentPage = page;

            TabChanged(ActivePanelIndex);
        }
        /// <summary>
        /// Stays 0 until TabChanged first runs, which happens only in per-year mode.
        /// </summary>
        private int CountPages = 0;
        private int ActivePanelIndex = 0;
        /// <summary>
        /// Records the tab and pages that year's full list in fives. The page count is the ceiling
        /// of count over five: 12 records give 2.4, so 3 pages, and an empty year still reports 1
        /// page. The slice skips (CurrentPage - 1) times 5, so page 2 holds records 6 to 10.
        /// CurrentPage is not changed here, so switching tabs keeps the page number.
        /// </summary>
        private void TabChanged(int index)
        {
            ActivePanelIndex = index;
            year = $"Year {index + 1}";
            switch (index)
            {
                case 0:
                    if (baselineLivestockQuantification.Year1.Any())
                    {
                        // The decimal cast keeps the fraction; integer division would give 2 for
                        // 12 records instead of 3.
                        CountPages = (int)System.Math.Ceiling(baselineLivestockQuantification.Year1.Count() / (decimal)5);
                        
                    }
                    else
                    {
                        CountPages = 1;
                    }
                    livestockGhg = baselineLivestockQuantification.Year1.Skip((CurrentPage - 1) * 5).Take(5).ToList();
                    break;
                case 1:
                    if (baselineLivestockQuantification.Year2.Any())
                    {
                        CountPages = (int)System.Math.Ceiling(baselineLivestockQuantification.Year2.Count() / (decimal)5);

                    }
                    else
                    {
                        CountPages = 1;
                    }
                    livestockGhgYear2 = baselineLivestockQuantification.Year2.Skip((CurrentPage - 1) * 5).Take(5).ToList();
                    break;
                case 2:
                    if (baselineLivestockQuantification.Year3.Any())
                    {
                        CountPages = (int)System.Math.Ceiling(baselineLivestockQuantification.Year3.Count() / (decimal)5);

                    }
                    else
                    {
                        CountPages = 1;
                    }
                    livestockGhgYear3 = baselineLivestockQuantification.Year3.Skip((CurrentPage - 1) * 5).Take(5).ToList();
                    break;

            }            
        }
        /// <summary>
        /// Opens the drawer only when the current address contains /livestock/. With an id it
        /// passes the first matching record from addLivestocks, or null when none matches; without
        /// an id it passes no record. Both calls use edit mode and the same base address.
        /// </summary>
        async Task NavigateToFormAction()
        {
            if (NavigationManager.Uri.Contains("/livestock/"))
            {
                viewLivestockEdit = true;
                if (!string.IsNullOrEmpty(GhgId))
                {
                    var transport = addLivestocks.Where(c => c.Id == GhgId).FirstOrDefault();
                    await LivestockViewEdit.PrepareAsync(isViewDrawer: true, livestockGhg: transport, uri: Uri, ghgId: GhgId, true);
                }
                else
                {
                    await LivestockViewEdit.PrepareAsync(isViewDrawer: true, livestockGhg: null, uri: Uri, ghgId: null, true);
                }
            }
        }

        private bool isEditable;
        private LivestockGhgDrawer LivestockViewEdit;
        bool viewLivestockEdit;
        /// <summary>
        /// Starts as a new, empty plan; PrepareAsync replaces it.
        /// </summary>
        public Zaldetor.Model.Projects.PDRP.ProjectDesignReviewPlan ProjectDesignReviewPlan { get; set; } = new Zaldetor.Model.Projects.PDRP.ProjectDesignReviewPlan();
        /// <summary>
        /// Replaced by the plan's own object in PrepareAsync; until then the totals read this new
        /// instance.
        /// </summary>
        private Zaldetor.Model.Projects.PDRP.GHG.BaselineOtherLivestockQuantification baselineLivestockQuantification = new Zaldetor.Model.Projects.PDRP.GHG.BaselineOtherLivestockQuantification();

        /// <summary>
        /// Points livestockGhg at a full year list chosen by the first string, then rerenders; an
        /// unknown or missing value leaves livestockGhg unchanged.
        /// </summary>
        private void OnYearChanged(IEnumerable<string> value)
        {
            year = value.FirstOrDefault();
            switch (year)
            {
                case "Year 1":
                    livestockGhg = baselineLivestockQuantification.Year1;
                    break;
                case "Year 2":
                    livestockGhg = baselineLivestockQuantification.Year2;
                    break;
                case "Year 3":
                    livestockGhg = baselineLivestockQuantification.Year3;
                    break;

            }

            StateHasChanged();
        }

        private bool isOpenYear1 = true;
        private bool isOpenYear2 = true;
        private bool isOpenYear3 = true;


        /// <summary>
        /// Decides which year list OnCreateLivestock adds to in per-year mode; it starts at Year 1.
        /// </summary>
        private string year = "Year 1";

        /// <summary>
        /// 1-based page number shared by all year tabs.
        /// </summary>
        private int CurrentPage = 1;

        /// <summary>
        /// Switches the display mode in place on the plan's quantification object. Turning average
        /// mode on points livestockGhg at AverageGhg; turning it off pages the shown year tab again.
        /// </summary>
        public void ShowLivestockQuantification(bool value)
        {
            baselineLivestockQuantification.UseAverage = value;
            if (baselineLivestockQuantification.UseAverage)
            {
                livestockGhg = baselineLivestockQuantification.AverageGhg;
            }
            else
            {
                TabChanged(ActivePanelIndex);
            }
            StateHasChanged();
        }

        [Inject] private ISnackbar Toaster { get; set; }
        [Inject] private NavigationManager NavigationManager { get; set; }
        private string Uri = "";
        [Inject] private IMediator Mediatr { get; set; }
        /// <summary>
        /// Flat collection of all records loaded by PrepareAsync, used only to find a record by id
        /// for the drawer.
        /// </summary>
        private List<OtherLivestockGhg> addLivestocks { get; set; } = new List<OtherLivestockGhg>();

        /// <summary>
        /// Handles records returned by the drawer. An empty Status means a saved form: the record
        /// gets a new Guid id if it has none and the status inProgress, then is added or replaced
        /// and stored. A non-empty Status is treated as activation and goes to
        /// OnActiveLivestockGhgChange. Because the method is async void, the caller does not wait
        /// for the save.
        /// </summary>
        async void OnCreateLivestock(OtherLivestockGhg otherLivestockGhg)
        {
            if (string.IsNullOrEmpty(otherLivestockGhg.Status))
            {
                otherLivestockGhg.Id = string.IsNullOrEmpty(otherLivestockGhg.Id) ? Guid.NewGuid().ToString() : otherLivestockGhg.Id;
                otherLivestockGhg.Status = string.IsNullOrEmpty(otherLivestockGhg.Status) ? "inProgress" : otherLivestockGhg.Status;
                // GhgIndex 0 marks a new record. It gets the next number after the target list's
                // count, so a list of three gives index 4, and it is appended to the stored list.
                if (otherLivestockGhg.GhgIndex == 0)
                {
                    if (baselineLivestockQuantification.UseAverage)
                    {
                        otherLivestockGhg.GhgIndex = baselineLivestockQuantification.AverageGhg.Count + 1;
                        baselineLivestockQuantification.AverageGhg.Add(otherLivestockGhg);
                    }
                    else
                    {
                        switch (year)
                        {
                            case "Year 1":
                                otherLivestockGhg.GhgIndex = baselineLivestockQuantification.Year1.Count + 1;
                                baselineLivestockQuantification.Year1.Add(otherLivestockGhg);
                                break;
                            case "Year 2":
                                otherLivestockGhg.GhgIndex = baselineLivestockQuantification.Year2.Count + 1;
                                baselineLivestockQuantification.Year2.Add(otherLivestockGhg);
                                break;
                            case "Year 3":
                                otherLivestockGhg.GhgIndex = baselineLivestockQuantification.Year3.Count + 1;
                                baselineLivestockQuantification.Year3.Add(otherLivestockGhg);
                                break;
                        }
                        TabChanged(ActivePanelIndex);
                    }


                }
                else
                {
                    // An existing record is replaced by id within livestockGhg, which in per-year
                    // mode may be the current page slice; if the id is absent nothing is replaced,
                    // but the save still runs.
                    var ghgIndex = livestockGhg.FindIndex(d => d.Id == otherLivestockGhg.Id);
                    if (ghgIndex != -1)
                    {
                        livestockGhg[ghgIndex] = otherLivestockGhg;
                    }
                }
                await OnSaveGhg();
            }
            else
            {
                await OnActiveLivestockGhgChange(otherLivestockGhg);
            }
        }

        List<OtherLivestockGhg> livestockGhg { get; set; } = new List<OtherLivestockGhg>();

        List<OtherLivestockGhg> livestockGhgYear2 { get; set; } = new List<OtherLivestockGhg>();
        List<OtherLivestockGhg> livestockGhgYear3 { get; set; } = new List<OtherLivestockGhg>();

        /// <summary>
        /// Marks the record pending, replaces it by id in its year's full list (in average mode in
        /// livestockGhg) and saves; a record found in none has its status changed but is neither
        /// saved nor rerendered here.
        /// </summary>
        async Task OnActiveLivestockGhgChange(OtherLivestockGhg livestockghg)
        {
            livestockghg.Status = "pending";

            var ghgs = baselineLivestockQuantification.UseAverage ? livestockGhg : new[] { baselineLivestockQuantification.Year1, baselineLivestockQuantification.Year2, baselineLivestockQuantification.Year3 }.FirstOrDefault(y => y.Exists(j => j.Id == livestockghg.Id)) ?? livestockGhg;
            var index = ghgs.FindIndex(j => j.Id == livestockghg.Id);
            if (index != -1)
            {
                ghgs[index] = livestockghg;
                await OnSaveGhg();
                StateHasChanged();
            }
        }
        /// <summary>
        /// In average mode writes livestockGhg back as the average list, then sends the section
        /// through OnSave, which repeats the same write before sending.
        /// </summary>
        async Task OnSaveGhg()
        {
            if (baselineLivestockQuantification.UseAverage)
            {
                baselineLivestockQuantification.AverageGhg = livestockGhg;
            }
            await OnSave();
        }

        /// <summary>
        /// Stores livestockGhg as the average list in average mode, attaches the quantification to the plan, and
        /// sends it as the baselineGhgQuantification/otherLivestock section keyed by the plan id
        /// and the project period id.
        /// </summary>
        async Task OnSave()
        {
            try
            {
                if (baselineLivestockQuantification.UseAverage)
                {
                    baselineLivestockQuantification.AverageGhg = livestockGhg;
                }

                ProjectDesignReviewPlan.BaselineGhgQuantification.OtherLivestock = baselineLivestockQuantification;

                var model = await Mediatr.Send(
                                new EditPdrpRequestCommand
                                {
                                    Id = ProjectDesignReviewPlan.Id,
                                    PartitionId = ProjectDesignReviewPlan.ProjectPeriodId,
                                    Data = new KeyValuePair<string, object>("BaselineOtherLivestockQuantification", ProjectDesignReviewPlan.BaselineGhgQuantification.OtherLivestock),
                                    Section = "baselineGhgQuantification/otherLivestock"
                                });
                // A failed result is turned into an exception, so the single catch below handles
                // both failed results and thrown errors: it logs to the console and shows a
                // generic error toast.
                if (model.Data.IsSuccess)
                {
                    Toaster.Add("Your changes were submitted.", Severity.Success);
                }
                else
                    throw new Exception(model.Data.Message);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                Toaster.Add("We were unable to process your submission. Please, try later.", Severity.Error);
            }
            // Recomputed from the plan's status after every attempt, whether it succeeded or not.
            isEditable = ProjectDesignReviewPlan.Status != "approved";
        }
    }
}

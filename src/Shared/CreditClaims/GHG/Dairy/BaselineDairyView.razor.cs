/*
 * Shows the baseline dairy greenhouse-gas records of the plan passed to PrepareAsync, and saves
 * changes to them. PrepareAsync must run first: it takes the plan's baseline dairy data and splits
 * it into either one average list or three yearly lists. Through TabChanged it pages the yearly
 * lists five records at a time, and it may open the DairyGhgDrawer when the browser address
 * contains "/dairy/". The render tree reads those fields to draw totals, read-only cards and
 * pagination. It routes events from the cards and the drawer to OnActiveDairyGhgChange and
 * OnCreateDairy. Both paths change the shared baselineDairyQuantification object and end in
 * OnSave, which puts it back on the plan and sends it through MediatR as an edit command.
 */
using System.Globalization;
using Microsoft.AspNetCore.Components;
using Zaldetor.Model.Projects.PDRP;
using MediatR;
using Zaldetor.Web.UI.Commons.Client.Commands;
using Zaldetor.Web.UI.Commons.Client.Units;
using Zaldetor.Model.Projects.PDRP.GHG;
using MudBlazor;
using Zaldetor.Model.CFT.Dairys;
using Zaldetor.Web.UI.Commons.Client.Helper;
using Zaldetor.Web.UI.Shared.Constants;
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Web.UI.Commons.Client.Shared.Misc.BackDrawer;
using Microsoft.AspNetCore.Components.Forms;

namespace Zaldetor.Web.UI.Commons.Client.Shared.CreditClaims.GHG.Dairy
{
    /// <summary>
    /// Drawer-hosted component whose state is filled by PrepareAsync rather than by parameters. The
    /// UseAverage flag on the loaded quantification decides whether one average section or three
    /// paged year tabs are shown.
    /// </summary>
    public class BaselineDairyView : BaseDrawerComponent
    {
        /// <summary>
        /// Shows the success or failure message after each save in OnSave.
        /// </summary>
        [Inject]
        ISnackbar? Toaster { get; set; }
        /// <summary>
        /// Its current Uri is checked in NavigateToFormAction to decide whether the drawer opens
        /// during PrepareAsync.
        /// </summary>
        [Inject]
        NavigationManager? NavigationManager { get; set; }
        /// <summary>
        /// Carries the EditPdrpRequestCommand built in OnSave; the response's Data.IsSuccess
        /// decides which toast appears.
        /// </summary>
        [Inject]
        IMediator? Mediatr { get; set; }
        /// <summary>
        /// Replaced by PrepareAsync. OnSave writes the dairy data back onto this object and reads
        /// its Id, ProjectPeriodId and Status.
        /// </summary>
        public ProjectDesignReviewPlan ProjectDesignReviewPlan { get; set; } = new ProjectDesignReviewPlan();
        /// <summary>
        /// After PrepareAsync this points at the plan's own BaselineGhgQuantification.Dairy object.
        /// Changes to its lists therefore change the plan's data in place, before OnSave assigns it
        /// back and sends it.
        /// </summary>
        private BaselineDairyQuantification baselineDairyQuantification = new BaselineDairyQuantification();
        
        /// <summary>
        /// True unless the plan's Status is exactly "approved". It is recomputed in PrepareAsync
        /// and after every save attempt.
        /// </summary>
        private bool isEditable;
        /// <summary>
        /// Set by the component reference capture at the end of BuildRenderTree, so it is null
        /// until the drawer has rendered once. NavigateToFormAction calls PrepareAsync on it.
        /// </summary>
        private DairyGhgDrawer DairyViewEdit;
        /// <summary>
        /// Two-way bound to the drawer's Open parameter. NavigateToFormAction sets it to true to
        /// show the drawer.
        /// </summary>
        bool viewDairyEdit;
        /// <summary>
        /// Record id passed to PrepareAsync. When it is not empty, NavigateToFormAction looks it up
        /// in addDairy and hands the match to the drawer.
        /// </summary>
        public string GhgId { get; set; }
        /// <summary>
        /// Flat list of every record from the average list or from all three year lists, gathered
        /// in PrepareAsync for the id lookup in NavigateToFormAction. Each PrepareAsync call
        /// appends to it; records added later through OnCreateDairy are not placed here.
        /// </summary>
        private List<DairyGhg> addDairy { get; set; } = new List<DairyGhg>();

        /// <summary>
        /// Bound to the expanded state of the 3-Year Annual Average panel, and picks which icon
        /// markup the panel title shows.
        /// </summary>
        private bool isOpenYear1 = true;
        private bool isOpenYear2 = true;
        private bool isOpenYear3 = true;
        /// <summary>
        /// Holds different things depending on mode. In average mode it is the AverageGhg list
        /// itself; in year mode it is the current page slice of Year1 made by TabChanged.
        /// OnYearChanged can also point it at a whole year list.
        /// </summary>
        private List<DairyGhg> dairyGhg { get; set; } = new List<DairyGhg>();
        /// <summary>
        /// 1-based page number shared by all three year tabs. TabChanged skips (CurrentPage - 1) *
        /// 5 records of the active year.
        /// </summary>
        private int CurrentPage = 1;
        /// <summary>
        /// Number of pages for the active year tab, computed in TabChanged. It is never set below 1
        /// there.
        /// </summary>
        private int CountPages;
        /// <summary>
        /// Label of the active year tab, rebuilt from the tab index in TabChanged. OnCreateDairy
        /// uses it to choose which year list a new record joins.
        /// </summary>
        string year = "Year 1";
        /// <summary>
        /// Set to the whole Year2 list by PrepareAsync, and replaced by a five-record page whenever
        /// TabChanged runs with index 1.
        /// </summary>
        private List<DairyGhg> dairyGhgYear2 { get; set; } = new List<DairyGhg>();
        /// <summary>
        /// Set to the whole Year3 list by PrepareAsync, and replaced by a five-record page whenever
        /// TabChanged runs with index 2.
        /// </summary>
        private List<DairyGhg> dairyGhgYear3 { get; set; } = new List<DairyGhg>();
        /// <summary>
        /// Base address from PrepareAsync. It is passed to each DairyQuantification card as
        /// BaseComponent and to the drawer's PrepareAsync.
        /// </summary>
        private string Uri = "";
        /// <summary>
        /// Zero-based index of the selected year tab: 0, 1 and 2 map to Year 1, Year 2 and Year 3.
        /// </summary>
        private int ActivePanelIndex = 0;
        

        /// <summary>
        /// Builds the page: a heading, then a summary alert with the overall and annual-average
        /// totals. Next comes either one expandable average section or three year tabs with
        /// pagination, and finally the DairyGhgDrawer. The integer first argument of each builder
        /// call is the sequence number Blazor uses to match frames between renders, so each must
        /// stay unique and fixed.
        /// </summary>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenComponent(0, typeof(global::MudBlazor.MudGrid));
            __builder.AddAttribute(1, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
            {
                __builder2.OpenComponent(2, typeof(global::MudBlazor.MudItem));
                __builder2.AddAttribute(3, "lg", 12);
                __builder2.AddAttribute(4, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
                {
                    __builder3.OpenComponent(5, typeof(global::MudBlazor.MudText));
                    __builder3.AddAttribute(6, "Typo", global::MudBlazor.Typo.h5);
                    __builder3.AddAttribute(7, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                    {
                        __builder4.AddMarkupContent(8, "<b>GHG Calculations - Baseline Dairy GHG</b>");
                    }
                    ));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(9, "\r\n    ");
                __builder2.OpenComponent(10, typeof(global::MudBlazor.MudItem));
                __builder2.AddAttribute(11, "lg", 12);
                __builder2.AddAttribute(12, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
                {
                    __builder3.OpenComponent(13, typeof(global::MudBlazor.MudExpansionPanels));
                    __builder3.AddAttribute(14, "MultiExpansion", true);
                    __builder3.AddAttribute(15, "Elevation", 0);
                    __builder3.AddAttribute(16, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                    {
                        __builder4.OpenComponent(17, typeof(global::MudBlazor.MudAlert));
                        __builder4.AddAttribute(18, "Class", "mud-alert-bg-color mb-5 custom-alert");
                        __builder4.AddAttribute(19, "Style", "width: auto;");
                        __builder4.AddAttribute(20, "Severity", global::MudBlazor.Severity.Error);
                        __builder4.AddAttribute(21, "Icon", Zaldetor.Web.UI.Shared.Constants.SVGConstant.GrowingArea);
                        __builder4.AddAttribute(22, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) =>
                        {
                            __builder5.OpenElement(23, "div");
                            __builder5.AddAttribute(24, "class", "spread-content w-100");
                            __builder5.OpenComponent(25, typeof(global::MudBlazor.MudText));
                            __builder5.AddAttribute(26, "Class", "mb-1");
                            __builder5.AddAttribute(27, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder6) =>
                            {
                                __builder6.AddMarkupContent(28, "<b>Total</b>");
                            }
                            ));
                            __builder5.CloseComponent();
                            __builder5.AddMarkupContent(29, "\r\n                    ");
                            __builder5.OpenComponent(30, typeof(global::MudBlazor.MudText));
                            __builder5.AddAttribute(31, "Class", "mb-1");
                            __builder5.AddAttribute(32, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder6) =>
                            {
                                __builder6.OpenElement(33, "b");
                                // TotalBaselineCO2 sums total_CO2e over the average list or over
                                // all three year lists, and returns tonnes rounded to two
                                // decimals.
                                __builder6.AddContent(34, TotalBaselineCO2());
                                __builder6.AddContent(35, " tCO");
                                __builder6.AddMarkupContent(36, "<sub>2</sub>-e");
                                __builder6.CloseElement();
                            }
                            ));
                            __builder5.CloseComponent();
                            __builder5.CloseElement();
                            __builder5.AddMarkupContent(37, "\r\n                ");
                            __builder5.OpenElement(38, "div");
                            __builder5.AddAttribute(39, "class", "spread-content w-100");
                            __builder5.OpenComponent(40, typeof(global::MudBlazor.MudText));
                            __builder5.AddAttribute(41, "Class", "mb-1");
                            __builder5.AddAttribute(42, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder6) =>
                            {
                                __builder6.AddMarkupContent(43, "<b>Annual Average</b>");
                            }
                            ));
                            __builder5.CloseComponent();
                            __builder5.AddMarkupContent(44, "\r\n                    ");
                            __builder5.OpenComponent(45, typeof(global::MudBlazor.MudText));
                            __builder5.AddAttribute(46, "Class", "mb-1");
                            __builder5.AddAttribute(47, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder6) =>
                            {
                                __builder6.OpenElement(48, "b");
                                // AnnualEmissions is rounded to two decimals before the tonne
                                // conversion, which is also given a precision of 2.
                                __builder6.AddContent(49, Zaldetor.Web.UI.Commons.Client.Units.WeightUnits.KgToTonne(Math.Round(baselineDairyQuantification.AnnualEmissions(), 2), 2));
                                __builder6.AddContent(50, " tCO");
                                __builder6.AddMarkupContent(51, "<sub>2</sub>-e");
                                __builder6.CloseElement();
                            }
                            ));
                            __builder5.CloseComponent();
                            __builder5.CloseElement();
                        }
                        ));
                        __builder4.CloseComponent();
                        // UseAverage picks the layout. True shows every AverageGhg record in one
                        // unpaged panel with no pagination. False shows the year tabs, and the
                        // pagination control is built only inside that else branch.
                        if (baselineDairyQuantification.UseAverage)
                        {
                            __builder4.OpenComponent(52, typeof(global::MudBlazor.MudExpansionPanel));
                            __builder4.AddAttribute(53, "Class", "pa-1");
                            __builder4.AddAttribute(54, "HideIcon", true);
                            __builder4.AddAttribute(55, "Expanded", isOpenYear1);
                            // Writes the panel's new expanded state back into isOpenYear1, so the
                            // title icon follows it on the next render.
                            __builder4.AddAttribute(56, "ExpandedChanged", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => isOpenYear1 = __value, isOpenYear1)));
                            __builder4.AddAttribute(57, "TitleContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) =>
                            {
                                __builder5.OpenElement(58, "div");
                                __builder5.AddAttribute(59, "class", "d-flex align-center");
                                __builder5.OpenComponent(60, typeof(global::MudBlazor.MudText));
                                __builder5.AddAttribute(61, "Typo", global::MudBlazor.Typo.h6);
                                __builder5.AddAttribute(62, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder6) =>
                                {
                                    __builder6.AddMarkupContent(63, "<b>3-Year Annual Average</b>");
                                }
                                ));
                                __builder5.CloseComponent();
                                __builder5.AddMarkupContent(64, "\r\n                            ");
                                __builder5.OpenComponent(65, typeof(global::MudBlazor.MudIcon));
                                __builder5.AddAttribute(66, "Style", "width: 22.85px; height: 20px;");
                                // The icon markup swaps with isOpenYear1, so the panel title shows
                                // one glyph when expanded and another when collapsed.
                                __builder5.AddAttribute(67, "Icon", isOpenYear1 ? "<rect fill=\"none\" height=\"24\" width=\"24\"/><path d=\"M22,3.41l-5.29,5.29L20,12h-8V4l3.29,3.29L20.59,2L22,3.41z M3.41,22l5.29-5.29L12,20v-8H4l3.29,3.29L2,20.59L3.41,22z\"/>" : "<rect fill=\"none\" height=\"24\" width=\"24\"/><polygon points=\"21,11 21,3 13,3 16.29,6.29 6.29,16.29 3,13 3,21 11,21 7.71,17.71 17.71,7.71\"/>");
                                __builder5.AddAttribute(68, "Class", "ml-auto");
                                __builder5.CloseComponent();
                                __builder5.CloseElement();
                            }
                            ));
                            __builder4.AddAttribute(69, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) =>
                            {
                                 // count numbers the cards from 1 in list order and is passed as
                                 // Index and in the BackTitle breadcrumb. For example, the third
                                 // record gets "… / Annual Average / Dairy GHG Quantification 3".
                                 int count = 0; 
                             foreach (var dairy in dairyGhg)
                             { 
                                 count++; 
                                __builder5.OpenComponent(70, typeof(DairyQuantification));
                                __builder5.AddAttribute(71, "YearOption", "annualAverage");
                                __builder5.AddAttribute(72, "BackTitle", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)($"{BackTitle} / Annual Average / Dairy GHG Quantification {count}")));
                                // Cards are always read-only here. Their changes come back through
                                // OnActiveChange, which OnActiveDairyGhgChange handles.
                                __builder5.AddAttribute(73, "IsEditable", false);
                                __builder5.AddAttribute(74, "ProjectDesignReviewPlan", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Zaldetor.Model.Projects.PDRP.ProjectDesignReviewPlan>(ProjectDesignReviewPlan));
                                __builder5.AddAttribute(75, "UseDefaultBaseUri", true);
                                __builder5.AddAttribute(76, "BaseComponent", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Uri));
                                __builder5.AddAttribute(77, "Index", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(count));
                                __builder5.AddAttribute(78, "DairyGhg", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Zaldetor.Model.CFT.Dairys.DairyGhg>(dairy));
                                __builder5.AddAttribute(79, "OnActiveChange", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::Zaldetor.Model.CFT.Dairys.DairyGhg>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Zaldetor.Model.CFT.Dairys.DairyGhg>(this, OnActiveDairyGhgChange)));
                                // A card's close event is forwarded to this component's own
                                // OnCloseDrawerEvent callback.
                                __builder5.AddAttribute(80, "OnCloseDrawerEvent", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, async(_) => {
                                await OnCloseDrawerEvent.InvokeAsync();
            }
            )));
            __builder5.CloseComponent();
             } 
                            }
                            ));
                            __builder4.CloseComponent();
                        }
                        else
                        {
                            __builder4.OpenComponent(81, typeof(global::MudBlazor.MudTabs));
                            // The tab index is passed in one way. Tab clicks go through
                            // TabChanged, which stores the index in ActivePanelIndex and reslices
                            // the selected year.
                            __builder4.AddAttribute(82, "ActivePanelIndex", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(ActivePanelIndex));
                            __builder4.AddAttribute(83, "Elevation", 0);
                            __builder4.AddAttribute(84, "ActivePanelIndexChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<int>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<int>(this, TabChanged)));
                            __builder4.AddAttribute(85, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) =>
                            {
                                __builder5.OpenComponent(86, typeof(global::MudBlazor.MudTabPanel));
                                __builder5.AddAttribute(87, "Text", "Year 1");
                                __builder5.AddAttribute(88, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder6) =>
                                {
                                    __builder6.OpenComponent(89, typeof(global::MudBlazor.MudPaper));
                                    __builder6.AddAttribute(90, "Elevation", 0);
                                    __builder6.AddAttribute(91, "Class", "mt-4 p-4");
                                    __builder6.AddAttribute(92, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder7) =>
                                    {
                                        // Tests the page slice, not the whole Year1 list, so an
                                        // empty page shows the NothingHere placeholder.
                                        if(dairyGhg.Any()){
                                        __builder7.OpenComponent(93, typeof(global::MudBlazor.MudAlert));
                                        __builder7.AddAttribute(94, "Class", "mud-alert-bg-color align-center mb-5 custom-alert custom-alert-message");
                                        __builder7.AddAttribute(95, "Style", "width: auto;");
                                        __builder7.AddAttribute(96, "Severity", global::MudBlazor.Severity.Error);
                                        __builder7.AddAttribute(97, "Icon", Zaldetor.Web.UI.Shared.Constants.SVGConstant.GrowingArea);
                                        __builder7.AddAttribute(98, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder8) =>
                                        {
                                            __builder8.OpenElement(99, "div");
                                            __builder8.AddAttribute(100, "class", "spread-content w-100");
                                            __builder8.OpenComponent(101, typeof(global::MudBlazor.MudText));
                                            __builder8.AddAttribute(102, "Class", "mb-1");
                                            __builder8.AddAttribute(103, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder9) =>
                                            {
                                                __builder9.AddMarkupContent(104, "<b>Year 1 Total</b>");
                                            }
                                            ));
                                            __builder8.CloseComponent();
                                            __builder8.AddMarkupContent(105, "\r\n                                        ");
                                            __builder8.OpenComponent(106, typeof(global::MudBlazor.MudText));
                                            __builder8.AddAttribute(107, "Class", "mb-1");
                                            __builder8.AddAttribute(108, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder9) =>
                                            {
                                                __builder9.OpenElement(109, "b");
                                                // The year total sums the CO2 field of every record
                                                // in the full Year1 list, not just the current page,
                                                // and it does not use total_CO2e as the overall
                                                // total does. String values are parsed with the
                                                // invariant culture, so "1234.5" reads the same
                                                // under any browser locale.
                                                __builder9.AddContent(110, Zaldetor.Web.UI.Commons.Client.Units.WeightUnits.KgToTonne(Math.Round(baselineDairyQuantification.Year1.Sum(x => x.DairyResult.total_emissions.Sum(a => Convert.ToDouble(a.CO2, CultureInfo.InvariantCulture))), 2), 2));
                                                __builder9.AddContent(111, " tCO");
                                                __builder9.AddMarkupContent(112, "<sub>2</sub>-e");
                                                __builder9.CloseElement();
                                            }
                                            ));
                                            __builder8.CloseComponent();
                                            __builder8.CloseElement();
                                        }
                                        ));
                                        __builder7.CloseComponent();
                                        
                             // count restarts at 1 for each render of the page slice. Index and
                             // the breadcrumb number therefore give the position within the
                             // current page of five.
                             int count = 0; 
                             foreach (var dairy in dairyGhg)
                             { 
                                 count++; 
                                __builder7.OpenComponent(113, typeof(DairyQuantification));
                                // YearOption tells each card which year it belongs to; the average
                                // panel passes "annualAverage" instead.
                                __builder7.AddAttribute(114, "YearOption", "Year 1");
                                __builder7.AddAttribute(115, "BackTitle", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)($"{BackTitle} / Year 1 / Dairy GHG Quantification {count}")));
                                __builder7.AddAttribute(116, "IsEditable", false);
                                __builder7.AddAttribute(117, "ProjectDesignReviewPlan", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Zaldetor.Model.Projects.PDRP.ProjectDesignReviewPlan>(ProjectDesignReviewPlan));
                                __builder7.AddAttribute(118, "UseDefaultBaseUri", true);
                                __builder7.AddAttribute(119, "BaseComponent", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Uri));
                                __builder7.AddAttribute(120, "Index", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(count));
                                __builder7.AddAttribute(121, "DairyGhg", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Zaldetor.Model.CFT.Dairys.DairyGhg>(dairy));
                                __builder7.AddAttribute(122, "OnActiveChange", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::Zaldetor.Model.CFT.Dairys.DairyGhg>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Zaldetor.Model.CFT.Dairys.DairyGhg>(this, OnActiveDairyGhgChange)));
                                __builder7.AddAttribute(123, "OnCloseDrawerEvent", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, async(_) => {
                                await OnCloseDrawerEvent.InvokeAsync();
            }
            )));
            __builder7.CloseComponent();
             } 
                                        } else {
                                        // Shown when the current page slice for Year 1 is empty.
                                        __builder7.OpenComponent(124, typeof(global::Zaldetor.Web.UI.Commons.Client.Shared.Misc.NothingHere));
                                        __builder7.AddAttribute(125, "Text", "No records provided yet...");
                                        __builder7.CloseComponent();
                                        }
                                    }
                                    ));
                                    __builder6.CloseComponent();
                                }
                                ));
                                __builder5.CloseComponent();
                                __builder5.AddMarkupContent(126, "\r\n                    ");
                                __builder5.OpenComponent(127, typeof(global::MudBlazor.MudTabPanel));
                                __builder5.AddAttribute(128, "Text", "Year 2");
                                __builder5.AddAttribute(129, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder6) =>
                                {
                                    __builder6.OpenComponent(130, typeof(global::MudBlazor.MudPaper));
                                    __builder6.AddAttribute(131, "Elevation", 0);
                                    __builder6.AddAttribute(132, "Class", "mt-4 p-4");
                                    __builder6.AddAttribute(133, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder7) =>
                                    {
                                        // Like the Year 1 tab, this checks the page slice held in
                                        // dairyGhgYear2 rather than the full Year2 list.
                                        if(dairyGhgYear2.Any()){
                                        __builder7.OpenComponent(134, typeof(global::MudBlazor.MudAlert));
                                        __builder7.AddAttribute(135, "Class", "mud-alert-bg-color align-center mb-5 custom-alert custom-alert-message");
                                        __builder7.AddAttribute(136, "Style", "width: auto;");
                                        __builder7.AddAttribute(137, "Severity", global::MudBlazor.Severity.Error);
                                        __builder7.AddAttribute(138, "Icon", Zaldetor.Web.UI.Shared.Constants.SVGConstant.GrowingArea);
                                        __builder7.AddAttribute(139, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder8) =>
                                        {
                                            __builder8.OpenElement(140, "div");
                                            __builder8.AddAttribute(141, "class", "spread-content w-100");
                                            __builder8.OpenComponent(142, typeof(global::MudBlazor.MudText));
                                            __builder8.AddAttribute(143, "Class", "mb-1");
                                            __builder8.AddAttribute(144, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder9) =>
                                            {
                                                __builder9.AddMarkupContent(145, "<b>Year 2 Total</b>");
                                            }
                                            ));
                                            __builder8.CloseComponent();
                                            __builder8.AddMarkupContent(146, "\r\n                                        ");
                                            __builder8.OpenComponent(147, typeof(global::MudBlazor.MudText));
                                            __builder8.AddAttribute(148, "Class", "mb-1");
                                            __builder8.AddAttribute(149, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder9) =>
                                            {
                                                __builder9.OpenElement(150, "b");
                                                // Same calculation as the Year 1 total: the CO2
                                                // field summed over the full Year2 list,
                                                // invariant-culture parsing, two-decimal rounding.
                                                __builder9.AddContent(151, Zaldetor.Web.UI.Commons.Client.Units.WeightUnits.KgToTonne(Math.Round(baselineDairyQuantification.Year2.Sum(x => x.DairyResult.total_emissions.Sum(a => Convert.ToDouble(a.CO2, CultureInfo.InvariantCulture))), 2), 2));
                                                __builder9.AddContent(152, " tCO");
                                                __builder9.AddMarkupContent(153, "<sub>2</sub>-e");
                                                __builder9.CloseElement();
                                            }
                                            ));
                                            __builder8.CloseComponent();
                                            __builder8.CloseElement();
                                        }
                                        ));
                                        __builder7.CloseComponent();
                                        
                             int count = 0; 
                             foreach (var dairy in dairyGhgYear2)
                             { 
                                 count++; 
                                __builder7.OpenComponent(154, typeof(DairyQuantification));
                                __builder7.AddAttribute(155, "YearOption", "Year 2");
                                __builder7.AddAttribute(156, "BackTitle", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)($"{BackTitle} / Year 2 / Dairy GHG Quantification {count}")));
                                __builder7.AddAttribute(157, "IsEditable", false);
                                __builder7.AddAttribute(158, "ProjectDesignReviewPlan", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Zaldetor.Model.Projects.PDRP.ProjectDesignReviewPlan>(ProjectDesignReviewPlan));
                                __builder7.AddAttribute(159, "UseDefaultBaseUri", true);
                                __builder7.AddAttribute(160, "BaseComponent", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Uri));
                                __builder7.AddAttribute(161, "Index", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(count));
                                __builder7.AddAttribute(162, "DairyGhg", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Zaldetor.Model.CFT.Dairys.DairyGhg>(dairy));
                                __builder7.AddAttribute(163, "OnActiveChange", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::Zaldetor.Model.CFT.Dairys.DairyGhg>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Zaldetor.Model.CFT.Dairys.DairyGhg>(this, OnActiveDairyGhgChange)));
                                __builder7.AddAttribute(164, "OnCloseDrawerEvent", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, async(_) => {
                                await OnCloseDrawerEvent.InvokeAsync();
            }
            )));
            __builder7.CloseComponent();
             } 
                                    } else {
                                    __builder7.OpenComponent(165, typeof(global::Zaldetor.Web.UI.Commons.Client.Shared.Misc.NothingHere));
                                    __builder7.AddAttribute(166, "Text", "No records provided yet...");
                                    __builder7.CloseComponent();
                        }
                                    }
                                    ));
                                    __builder6.CloseComponent();
                                }
                                ));
                                __builder5.CloseComponent();
                                __builder5.AddMarkupContent(167, "\r\n                    ");
                                __builder5.OpenComponent(168, typeof(global::MudBlazor.MudTabPanel));
                                __builder5.AddAttribute(169, "Text", "Year 3");
                                __builder5.AddAttribute(170, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder6) =>
                                {
                                    __builder6.OpenComponent(171, typeof(global::MudBlazor.MudPaper));
                                    __builder6.AddAttribute(172, "Elevation", 0);
                                    __builder6.AddAttribute(173, "Class", "mt-4 p-4");
                                    __builder6.AddAttribute(174, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder7) =>
                                    {
                                        // Checks the page slice held in dairyGhgYear3; an empty
                                        // slice shows the placeholder below.
                                        if(dairyGhgYear3.Any()){
                                        __builder7.OpenComponent(175, typeof(global::MudBlazor.MudAlert));
                                        __builder7.AddAttribute(176, "Class", "mud-alert-bg-color align-center mb-5 custom-alert custom-alert-message");
                                        __builder7.AddAttribute(177, "Style", "width: auto;");
                                        __builder7.AddAttribute(178, "Severity", global::MudBlazor.Severity.Error);
                                        __builder7.AddAttribute(179, "Icon", Zaldetor.Web.UI.Shared.Constants.SVGConstant.GrowingArea);
                                        __builder7.AddAttribute(180, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder8) =>
                                        {
                                            __builder8.OpenElement(181, "div");
                                            __builder8.AddAttribute(182, "class", "spread-content w-100");
                                            __builder8.OpenComponent(183, typeof(global::MudBlazor.MudText));
                                            __builder8.AddAttribute(184, "Class", "mb-1");
                                            __builder8.AddAttribute(185, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder9) =>
                                            {
                                                __builder9.AddMarkupContent(186, "<b>Year 3 Total</b>");
                                            }
                                            ));
                                            __builder8.CloseComponent();
                                            __builder8.AddMarkupContent(187, "\r\n                                        ");
                                            __builder8.OpenComponent(188, typeof(global::MudBlazor.MudText));
                                            __builder8.AddAttribute(189, "Class", "mb-1");
                                            __builder8.AddAttribute(190, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder9) =>
                                            {
                                                __builder9.OpenElement(191, "b");
                                                __builder9.AddContent(192, Zaldetor.Web.UI.Commons.Client.Units.WeightUnits.KgToTonne(Math.Round(baselineDairyQuantification.Year3.Sum(x => x.DairyResult.total_emissions.Sum(a => Convert.ToDouble(a.CO2, CultureInfo.InvariantCulture))), 2), 2));
                                                __builder9.AddContent(193, " tCO");
                                                __builder9.AddMarkupContent(194, "<sub>2</sub>-e");
                                                __builder9.CloseElement();
                                            }
                                            ));
                                            __builder8.CloseComponent();
                                            __builder8.CloseElement();
                                        }
                                        ));
                                        __builder7.CloseComponent();
                                        
                             int count = 0; 
                             foreach (var dairy in dairyGhgYear3)
                             { 
                                 count++; 
                                __builder7.OpenComponent(195, typeof(DairyQuantification));
                                __builder7.AddAttribute(196, "YearOption", "Year 3");
                                __builder7.AddAttribute(197, "BackTitle", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)($"{BackTitle} / Year 3 / Dairy GHG Quantification {count}")));
                                __builder7.AddAttribute(198, "IsEditable", false);
                                __builder7.AddAttribute(199, "ProjectDesignReviewPlan", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Zaldetor.Model.Projects.PDRP.ProjectDesignReviewPlan>(ProjectDesignReviewPlan));
                                __builder7.AddAttribute(200, "UseDefaultBaseUri", true);
                                __builder7.AddAttribute(201, "BaseComponent", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Uri));
                                __builder7.AddAttribute(202, "Index", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(count));
                                __builder7.AddAttribute(203, "DairyGhg", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Zaldetor.Model.CFT.Dairys.DairyGhg>(dairy));
                                __builder7.AddAttribute(204, "OnActiveChange", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::Zaldetor.Model.CFT.Dairys.DairyGhg>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Zaldetor.Model.CFT.Dairys.DairyGhg>(this, OnActiveDairyGhgChange)));
                                __builder7.AddAttribute(205, "OnCloseDrawerEvent", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, async(_) => {
                                await OnCloseDrawerEvent.InvokeAsync();
            }
            )));
            __builder7.CloseComponent();
             } 
                                    } else {
                                    __builder7.OpenComponent(206, typeof(global::Zaldetor.Web.UI.Commons.Client.Shared.Misc.NothingHere));
                                    __builder7.AddAttribute(207, "Text", "No records provided yet...");
                                    __builder7.CloseComponent();
                        }
                                    }
                                    ));
                                    __builder6.CloseComponent();
                                }
                                ));
                                __builder5.CloseComponent();
                            }
                            ));
                            __builder4.CloseComponent();
                            __builder4.AddMarkupContent(208, "\r\n                ");
                            __builder4.OpenElement(209, "div");
                            __builder4.AddAttribute(210, "class", "d-flex flex-column align-center mt-4");
                            // Bound to CurrentPage and CountPages. Choosing a page calls
                            // CurrentPageChanged, which reslices whichever tab is active.
                            __builder4.OpenComponent(211, typeof(global::MudBlazor.MudPagination));
                            __builder4.AddAttribute(212, "Selected", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(CurrentPage));
                            __builder4.AddAttribute(213, "SelectedChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<int>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<int>(this, CurrentPageChanged)));
                            __builder4.AddAttribute(214, "Rectangular", true);
                            __builder4.AddAttribute(215, "Variant", global::MudBlazor.Variant.Outlined);
                            __builder4.AddAttribute(216, "Count", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(CountPages));
                            __builder4.CloseComponent();
                            __builder4.CloseElement();
                        }
                    }
                    ));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
            }
            ));
            __builder.CloseComponent();
            __builder.AddMarkupContent(217, "\r\n\r\n");
            // The drawer is created once and hidden until viewDairyEdit is true. Whatever it
            // returns through OnChange is handled by OnCreateDairy, which uses Status to tell a
            // new or unsaved record from one already saved.
            __builder.OpenComponent(218, typeof(global::Zaldetor.Web.UI.Commons.Client.Shared.CreditClaims.GHG.Dairy.DairyGhgDrawer));
            __builder.AddAttribute(219, "ProjectDesignReviewPlan", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Zaldetor.Model.Projects.PDRP.ProjectDesignReviewPlan>(ProjectDesignReviewPlan));
            // FormAction.Create is fixed here. The drawer's PrepareAsync call in
            // NavigateToFormAction is what hands it an existing record.
            __builder.AddAttribute(220, "FormAction", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Zaldetor.Web.UI.Commons.Client.Helper.FormAction>(FormAction.Create));
            __builder.AddAttribute(221, "OnChange", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::Zaldetor.Model.CFT.Dairys.DairyGhg>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Zaldetor.Model.CFT.Dairys.DairyGhg>(this, OnCreateDairy)));
            __builder.AddAttribute(222, "Open", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(viewDairyEdit));
            __builder.AddAttribute(223, "OpenChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<bool>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => viewDairyEdit = __value, viewDairyEdit))));
            // Stores the drawer instance in DairyViewEdit once it has rendered;
            // NavigateToFormAction depends on this reference.
            __builder.AddComponentReferenceCapture(224, (__value) => {
                     DairyViewEdit = (global::Zaldetor.Web.UI.Commons.Client.Shared.CreditClaims.GHG.Dairy.DairyGhgDrawer)__value;
            }
            );
            __builder.CloseComponent();
        }
        /// <summary>
        /// Loads the component from a plan. It must run after the first render, because
        /// NavigateToFormAction calls DairyViewEdit, which is set only once the drawer has
        /// rendered. Example: with UseAverage false, CurrentPage 1 and seven Year1 records,
        /// dairyGhg ends as records 1–5 and CountPages is 2. addDairy then holds every Year1, Year2
        /// and Year3 record.
        /// </summary>
        public async Task PrepareAsync(ProjectDesignReviewPlan projectDesignReviewPlan, string backTitle, string ghgId, string uri)
        {
            BackTitle = backTitle;
            ProjectDesignReviewPlan = projectDesignReviewPlan;
            GhgId = ghgId;
            Uri = uri;
            // Takes the plan's own Dairy object by reference, so list changes made later are
            // already in the plan before OnSave assigns it back.
            baselineDairyQuantification = ProjectDesignReviewPlan.BaselineGhgQuantification.Dairy;
            if (baselineDairyQuantification.UseAverage)
            {
                // In average mode dairyGhg is the AverageGhg list itself, so replacing an element
                // through dairyGhg changes the stored average data.
                dairyGhg = baselineDairyQuantification.AverageGhg;
                addDairy.AddRange(dairyGhg);
            }
            else
            {
                // Year1 is held only briefly: TabChanged(0) below replaces dairyGhg with the first
                // page slice. Year2 and Year3 stay as full lists until their tabs are selected.
                dairyGhg = baselineDairyQuantification.Year1;
                addDairy.AddRange(dairyGhg);
                dairyGhgYear2 = baselineDairyQuantification.Year2;
                addDairy.AddRange(dairyGhgYear2);
                dairyGhgYear3 = baselineDairyQuantification.Year3;
                addDairy.AddRange(dairyGhgYear3);
                TabChanged(0);
            }
            // Only the exact string "approved" turns editing off; any other status, including
            // null, leaves it on.
            isEditable = ProjectDesignReviewPlan.Status != "approved";
            // Runs before StateHasChanged; it may open the drawer and prepare it for the record
            // named by GhgId.
            await NavigateToFormAction();
            StateHasChanged();
        }


        /// <summary>
        /// Stores the page chosen in the pagination control and rebuilds the slice of the active
        /// tab only. The other tabs keep their old slices until selected.
        /// </summary>
        private void CurrentPageChanged(int page)
        {
            this.CurrentPage = page;
            TabChanged(ActivePanelIndex);
        }

        /// <summary>
        /// Overall baseline total in tonnes for the summary alert. Example: two average records
        /// whose total_emissions entries hold "1200.5" and "799.5" sum to 2000.
        /// WeightUnits.KgToTonne then converts that sum, and both steps round to two decimals.
        /// </summary>
        private double TotalBaselineCO2()
        {
            var total = 0.00;
            // An empty AverageGhg list falls through to the year lists, even when UseAverage is
            // true.
            if (baselineDairyQuantification.UseAverage && baselineDairyQuantification.AverageGhg.Any())
            {
                // Each record's total_emissions entries are summed first, then the record sums are
                // added together. String values are parsed with the invariant culture, so a dot is
                // always the decimal separator.
                total += baselineDairyQuantification.AverageGhg.Sum(x => x.DairyResult.total_emissions.Sum(a => Convert.ToDouble(a.total_CO2e, CultureInfo.InvariantCulture)));

            }
            else
            {
                // Year mode adds all three full year lists, whatever the current page is.
                total += baselineDairyQuantification.Year1.Sum(x => x.DairyResult.total_emissions.Sum(a => Convert.ToDouble(a.total_CO2e, CultureInfo.InvariantCulture)));
                total += baselineDairyQuantification.Year2.Sum(x => x.DairyResult.total_emissions.Sum(a => Convert.ToDouble(a.total_CO2e, CultureInfo.InvariantCulture)));
                total += baselineDairyQuantification.Year3.Sum(x => x.DairyResult.total_emissions.Sum(a => Convert.ToDouble(a.total_CO2e, CultureInfo.InvariantCulture)));
            }
            // KgToTonne receives the unrounded sum and a precision of 2, and Math.Round rounds its
            // result to two decimals again.
            return Math.Round(WeightUnits.KgToTonne(total, 2), 2);
        }

        /// <summary>
        /// Selects a year tab and recomputes its page count and page slice from the full year list.
        /// Example: Year2 with 12 records gives CountPages = ceil(12 / 5) = 3, and CurrentPage 3
        /// takes Skip(10).Take(5), that is records 11 and 12. An index outside 0–2 still updates
        /// ActivePanelIndex and year, but leaves the slices and CountPages unchanged.
        /// </summary>
        private void TabChanged(int index)
        {
            ActivePanelIndex = index;
            year = $"Year {index + 1}";

            switch (index)
            {
                case 0:
                    if (baselineDairyQuantification.Year1.Any())
                    {
                        // The decimal division keeps the fraction, so Math.Ceiling rounds a
                        // partial page up. With integer division, 7 records would give 1 page
                        // instead of 2.
                        CountPages = (int)Math.Ceiling((decimal)baselineDairyQuantification.Year1.Count() / new decimal(5));
                    }
                    else
                    {
                        // An empty year still reports one page, so the count is 1 rather than 0.
                        CountPages = 1;
                    }
                    // ToList builds a new list, so after this line dairyGhg no longer refers to
                    // Year1 itself.
                    this.dairyGhg = baselineDairyQuantification.Year1.Skip((CurrentPage - 1) * 5).Take(5).ToList();
                    break;
                case 1:
                    if (baselineDairyQuantification.Year2.Any())
                    {
                        CountPages = (int)Math.Ceiling((decimal)baselineDairyQuantification.Year2.Count() / new decimal(5));
                    }
                    else
                    {
                        CountPages = 1;
                    }
                    // Refreshes only the Year 2 slice; dairyGhg and dairyGhgYear3 are left as they
                    // were.
                    this.dairyGhgYear2 = baselineDairyQuantification.Year2.Skip((CurrentPage - 1) * 5).Take(5).ToList();
                    break;
                case 2:
                    if (baselineDairyQuantification.Year3.Any())
                    {
                        CountPages = (int)Math.Ceiling((decimal)baselineDairyQuantification.Year3.Count() / new decimal(5));
                    }
                    else
                    {
                        CountPages = 1;
                    }
                    // Refreshes only the Year 3 slice, using the same five-per-page arithmetic as
                    // the other years.
                    this.dairyGhgYear3 = baselineDairyQuantification.Year3.Skip((CurrentPage - 1) * 5).Take(5).ToList();
                    break;
                default: break;
            }
        }

        /// <summary>
        /// Opens the drawer when the browser address contains "/dairy/". With a GhgId it passes the
        /// matching record from addDairy, or null when none has that Id, since FirstOrDefault
        /// returns null on no match. Without a GhgId it passes null for both the record and the id.
        /// </summary>
        private async Task NavigateToFormAction()
        {
            if (NavigationManager.Uri.Contains("/dairy/"))
            {
                viewDairyEdit = true;

                if (!string.IsNullOrEmpty(GhgId))
                {
                    var projectDairy = addDairy.Where(c => c.Id == GhgId).FirstOrDefault();
                    await DairyViewEdit.PrepareAsync(true, BackTitle, projectDairy,  Uri, GhgId, true);

                }
                else
                {
                    await DairyViewEdit.PrepareAsync(true, BackTitle, null, Uri, null, true);
                }
            }
        }

        /// <summary>
        /// Points dairyGhg at a whole year list chosen by the first value of the selection, without
        /// paging it. An empty selection or an unknown label leaves dairyGhg unchanged but still
        /// re-renders.
        /// </summary>
        private void OnYearChanged(IEnumerable<string> value)
        {

            switch (value.FirstOrDefault())
            {
                case "Year 1":
                    dairyGhg = baselineDairyQuantification.Year1;
                    break;
                case "Year 2":
                    dairyGhg = baselineDairyQuantification.Year2;
                    break;
                case "Year 3":
                    dairyGhg = baselineDairyQuantification.Year3;
                    break;
            }
            StateHasChanged();
        }

        /// <summary>
        /// Switches between the average and yearly layouts by writing UseAverage on the shared
        /// quantification object, so the choice is part of what the next OnSave sends.
        /// </summary>
        public void ShowDairyQuantification(bool value)
        {
            baselineDairyQuantification.UseAverage = value;
            if (baselineDairyQuantification.UseAverage)
            {
                // Same list reference as AverageGhg, so card changes found through dairyGhg land
                // in the stored average list.
                dairyGhg = baselineDairyQuantification.AverageGhg;
            }
            else
            {
                // Reslices only the active tab; the other year fields keep whatever they held
                // before.
                TabChanged(ActivePanelIndex);
            }
            StateHasChanged();
        }

        /// <summary>
        /// Handles what the drawer returns. An empty Status means the record has not been saved
        /// through the active-change path. Such a record gets an Id if it lacks one and the status
        /// "inProgress"; a GhgIndex of 0 means it is new and is appended, otherwise it replaces the
        /// entry with the same Id in dairyGhg. A record that already has a Status goes to
        /// OnActiveDairyGhgChange instead.
        /// </summary>
        private async void OnCreateDairy(DairyGhg ghg)
        {
            if (string.IsNullOrEmpty(ghg.Status))
            {
                // An existing Id is kept and only a missing one gets a new GUID string, so a
                // record edited in the drawer keeps its identity.
                ghg.Id = string.IsNullOrEmpty(ghg.Id) ? Guid.NewGuid().ToString() : ghg.Id;
                // Inside this branch Status is always empty, so this line always sets
                // "inProgress".
                ghg.Status = string.IsNullOrEmpty(ghg.Status) ? "inProgress" : ghg.Status;


                // GhgIndex is 1-based: with three records already in the target list, the new one
                // gets 4.
                if (ghg.GhgIndex == 0)
                {
                    if (baselineDairyQuantification.UseAverage)
                    {
                        // Average records are numbered in one sequence; the fourth record added
                        // gets GhgIndex 4.
                        ghg.GhgIndex = baselineDairyQuantification.AverageGhg.Count + 1;
                        baselineDairyQuantification.AverageGhg.Add(ghg);
                    }
                    else
                    {
                        // The year label from the last TabChanged call picks the list. It starts
                        // as "Year 1", and any other value appends nothing.
                        switch(year)
                        {
                            case "Year 1":
                                ghg.GhgIndex = baselineDairyQuantification.Year1.Count + 1;
                                baselineDairyQuantification.Year1.Add(ghg);
                                break;
                            case "Year 2":
                                ghg.GhgIndex = baselineDairyQuantification.Year2.Count + 1;
                                baselineDairyQuantification.Year2.Add(ghg);
                                break;
                            case "Year 3":
                                ghg.GhgIndex = baselineDairyQuantification.Year3.Count + 1;
                                baselineDairyQuantification.Year3.Add(ghg);
                                break;
                            default:
                                break;
                        }
                        // Rebuilds the page slice and page count so a record appended to the
                        // active year appears. For example, a sixth Year1 record raises CountPages
                        // from 1 to 2.
                        TabChanged(ActivePanelIndex);
                    }
                }
                else
                {
                    // FindIndex returns -1 when no entry in dairyGhg has the same Id; nothing is
                    // replaced then, but the save below still runs.
                    var index = dairyGhg.FindIndex(d => d.Id == ghg.Id);
                    if (index != -1)
                        dairyGhg[index] = ghg;
                }

                // Both the append and the replace path save the whole dairy quantification, not
                // just this record.
                await OnSaveGhg();
            }
            else
            {
                await OnActiveDairyGhgChange(ghg);
            }
        }

        /// <summary>
        /// Marks a record "pending" and saves it. In average mode the record is looked up in
        /// dairyGhg. Otherwise it is looked up in the first of Year1, Year2 or Year3 that has an
        /// entry with its Id, falling back to dairyGhg if none does. Nothing is saved or
        /// re-rendered when the Id is not found.
        /// </summary>
        private async Task OnActiveDairyGhgChange(DairyGhg dairyghg)
        {
            dairyghg.Status = "pending";
            // The conditional operator binds loosest, so ?? applies only to the year-list search:
            // UseAverage ? dairyGhg : (search ?? dairyGhg).
            var ghgs = baselineDairyQuantification.UseAverage ? dairyGhg : new[] { baselineDairyQuantification.Year1, baselineDairyQuantification.Year2, baselineDairyQuantification.Year3 }.FirstOrDefault(y => y.Exists(d => d.Id == dairyghg.Id)) ?? dairyGhg;
            var index = ghgs.FindIndex(d => d.Id == dairyghg.Id);
            if (index != -1)
            {
                // In year mode this replaces the element in the full year list found above, and
                // that list is what OnSave sends.
                ghgs[index] = dairyghg;
                await OnSaveGhg();
                StateHasChanged();
            }
        }

        /// <summary>
        /// In average mode copies dairyGhg into AverageGhg before saving, then defers to OnSave.
        /// </summary>
        private async Task OnSaveGhg()
        {
            if (baselineDairyQuantification.UseAverage)
            {

                baselineDairyQuantification.AverageGhg = dairyGhg;
            }
            await OnSave();
        }
        /// <summary>
        /// Writes the quantification back into the plan and sends it as one edit command for the
        /// section "baselineGhgQuantification/dairy", keyed by the plan Id with ProjectPeriodId as
        /// partition. Any failure, including an unsuccessful response, is logged to the console and
        /// shown as an error toast. Nothing is rethrown, so callers cannot tell a failed save from
        /// a successful one.
        /// </summary>
        private async Task OnSave()
        {
            try
            {

                if (baselineDairyQuantification.UseAverage)
                {
                    // Same assignment as in OnSaveGhg, so the average list sent is whatever
                    // dairyGhg holds at this moment.
                    baselineDairyQuantification.AverageGhg = dairyGhg;
                }

                // Puts the current quantification object back on the plan before the plan's Dairy
                // section is read for the command below.
                ProjectDesignReviewPlan.BaselineGhgQuantification.Dairy = baselineDairyQuantification;

                // Data pairs the name "BaselineDairyQuantification" with the whole dairy object,
                // so the full average and yearly lists are sent, not only the changed record.
                var response = await Mediatr.Send(new EditPdrpRequestCommand
                {
                    Id = ProjectDesignReviewPlan.Id,
                    PartitionId = ProjectDesignReviewPlan.ProjectPeriodId,
                    Data = new KeyValuePair<string, object>("BaselineDairyQuantification", ProjectDesignReviewPlan.BaselineGhgQuantification.Dairy),
                    Section = "baselineGhgQuantification/dairy"
                });

                // An unsuccessful response is turned into an exception carrying its Message, so it
                // takes the same catch path as any other error.
                if (response.Data.IsSuccess)
                    Toaster.Add("Your changes were submitted.", Severity.Success);
                else
                    throw new Exception(response.Data.Message);
            }
            catch (Exception ex)
            {
                // The exception is only written to the console; the user sees a generic message.
                Console.WriteLine(ex);
                Toaster.Add("We were unable to process your submission. Please, try later.", Severity.Error);
            }

            // Runs after both success and failure, recomputing editability from the plan's current
            // Status.
            isEditable = ProjectDesignReviewPlan.Status != "approved";
        }
    }
}

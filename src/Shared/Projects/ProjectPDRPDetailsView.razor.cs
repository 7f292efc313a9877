/*
 * Renders a review page for one project design and review plan. The page has a details card with a
 * plan download button and a collapsible list of supporting-document actions, and five side
 * drawers sit after the grid. A caller invokes PrepareAsync, which stores the identifiers and runs
 * LoadDataAsync. That method fetches, through MediatR and in a fixed order, the plan, its project,
 * the baseline measurements, the first instrument unit and the shared data-quality record, because
 * each later request uses fields from the plan. While isLoading is true both columns show skeleton
 * placeholders; afterwards the page renders from the loaded model properties, and each button
 * either downloads a file through the download service (failures go to a snackbar) or prepares a
 * drawer through its captured reference and flips the view flag bound to that drawer's Open.
 */
using BlazorDownloadFile;

using MediatR;

using MudBlazor;

using Zaldetor.Model.Measurements;
using Zaldetor.Model.MinsUnit;
using Zaldetor.Model.Projects;
using Zaldetor.Model.Projects.PDRP;
using Zaldetor.Model.Settings;
using Zaldetor.Web.UI.Commons.Client.Commands;
using Zaldetor.Web.UI.Commons.Client.Commands.Setting;
using Zaldetor.Web.UI.Commons.Client.Shared.CreditClaims.Calibration;
using Zaldetor.Web.UI.Commons.Client.Shared.CreditClaims.GHG;
using Zaldetor.Web.UI.Commons.Client.Shared.CreditClaims.Measurements;
using Zaldetor.Web.UI.Commons.Client.Shared.CreditClaims.Project;
using Zaldetor.Web.UI.Commons.Client.Input;
using Zaldetor.Web.UI.Commons.Client.Shared.Misc;
using Zaldetor.Web.UI.Shared;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Web.UI.Shared.Responses.Setting;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;

using System.Data;

namespace Zaldetor.Web.UI.Commons.Client.Shared.Projects
{
    /// <summary>
    /// Keeps all page state in fields and properties of this one instance. The render method, the
    /// loading method and the click handlers therefore read and write the same plan, project,
    /// measurements, unit and open flags, and a change made by a handler shows only after a
    /// re-render.
    /// </summary>
    public class ProjectPDRPDetailsView : ComponentBase
    {
        /// <summary>
        /// Snackbar service used by the three download methods to show an error message when a
        /// request fails or when the data needed for a download is missing.
        /// </summary>
        [Inject]
        private ISnackbar Toaster { get; set; } = null!;

        [Inject]
        private NavigationManager NavigationManager { get; set; } = null!;

        /// <summary>
        /// Mediator through which every data request on this page is sent. Each response carries
        /// Data.IsSuccess, and the code reads the payload only after checking that flag.
        /// </summary>
        [Inject]
        private IMediator Mediatr { get; set; } = null!;

        /// <summary>
        /// Turns byte content from a response into a browser download, under the file name and
        /// content type given by the caller.
        /// </summary>
        [Inject]
        private IBlazorDownloadFileService DownloadFileService { get; set; } = null!;

        /// <summary>
        /// Identifier of the plan to show. When it is null or empty, LoadDataAsync sends no request
        /// and only ends the loading state, so the page shows the empty default models.
        /// </summary>
        [Parameter]
        public string PdrpId { get; set; } = string.Empty;

        /// <summary>
        /// When not empty, LoadDataAsync ends by opening the GHG calculations drawer, and this
        /// value is passed to that drawer as its last argument. When empty, the drawer only opens
        /// from its button.
        /// </summary>
        [Parameter]
        public string Form { get; set; } = string.Empty;

        /// <summary>
        /// Passed unchanged to the GHG calculations drawer, both by the panel button and by the
        /// automatic opening in NavigateToFormAction.
        /// </summary>
        [Parameter]
        public string GhgId { get; set; } = string.Empty;

        [Parameter]
        public string GhgName { get; set; } = string.Empty;

        [Parameter]
        public string Action { get; set; } = string.Empty;

        /// <summary>
        /// Large-breakpoint widths of the three items in each grid row: a leading spacer, the
        /// content column and a trailing spacer. The defaults 1 + 7 + 4 = 12 fill a MudGrid row of
        /// twelve columns exactly; a larger sum makes the items wrap onto extra lines.
        /// </summary>
        [Parameter]
        public int LGFirst { get; set; } = 1;

        [Parameter]
        public int LGSecond { get; set; } = 7;

        [Parameter]
        public int LGThird { get; set; } = 4;

        /// <summary>
        /// Starts true so the first render shows skeleton placeholders instead of empty model
        /// values. LoadDataAsync sets it to false after its requests and then triggers a render.
        /// </summary>
        private bool isLoading = true;
        /// <summary>
        /// Two-way bound to the expansion panel's Expanded, so the panel starts open. The same
        /// value also chooses which of the two header icons is drawn.
        /// </summary>
        private bool isOpenPDRP = true;
        private FileUpload fileUpload = new();
        private Dictionary<string, string> filePaths = new();
        /// <summary>
        /// The drawer reference fields are set by the reference captures at the end of the render
        /// method. They stay null until the first render has completed, which is why every handler
        /// that uses them checks for null first.
        /// </summary>
        private ProjectDetailsPINDrawer? ProjectDetailsPINDrawer;
        private MINSCertificates? MINSCertificates;
        private CalibrationHistoryView? CalibrationHistoryView;
        private MeasurementsViewDrawer? MeasurementsViewDrawer;
        private GHGCalculationsDrawer? GHGCalculationsDrawer;

        /// <summary>
        /// Initialized to empty instances so the render code and handlers have objects to read
        /// before loading finishes. A lookup that does not succeed leaves the previous instance in
        /// place.
        /// </summary>
        public ProjectDesignReviewPlan projectDesignReviewPlan { get; set; } = new();
        public Project project { get; set; } = new();
        public List<Measurement> measurements { get; set; } = new();
        public MinsUnit minsUnit { get; set; } = new();
        public DataQualityManagement dataQualityManagement { get; set; } = new();
        /// <summary>
        /// Open flags for the drawers. Each is two-way bound to its drawer's Open, so a drawer
        /// closing itself writes false back here, and the handlers flip a flag to open or close its
        /// drawer.
        /// </summary>
        public bool viewProjectPINDetails;
        public bool viewMINSCertificates;
        public bool viewProjectCalibration;
        public bool viewMeasurementsView;
        public bool viewGHGCalculations;
        public IBrowserFile? Report;
        public IBrowserFile? Comments;

        /// <summary>
        /// Builds the page as a MudGrid whose rows each hold three items, only the middle one with
        /// content, followed by the drawers outside the grid. The integer passed with each frame is
        /// a fixed sequence number that Blazor uses to match frames between renders, so each must
        /// stay constant and unique within this method when markup is added or moved.
        /// </summary>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<MudGrid>(0);
            __builder.AddAttribute(1, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                // First row: an empty leading item, the project details card in the middle item,
                // and an empty trailing item.
                __builder2.OpenComponent<MudItem>(2);
                // Leading spacer width; with LGSecond and LGThird it decides where the content
                // column sits in the twelve-column row.
                __builder2.AddAttribute(3, "lg", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(this.LGFirst));
                __builder2.AddAttribute(4, "Class", "d-flex mt-6");
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(5, "\r\n    ");
                __builder2.OpenComponent<MudItem>(6);
                // The middle item holds the content column. Its content switches between skeletons
                // and the real card on isLoading, so it must be rebuilt on every render.
                __builder2.AddAttribute(7, "lg", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(this.LGSecond));
                __builder2.AddAttribute(8, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {

                    {
                        // Skeleton branch: two bars stand in for the card until LoadDataAsync
                        // clears isLoading and renders again.
                        if (this.isLoading)
                        {
                            __builder3.OpenComponent<MudCard>(9);
                            __builder3.AddAttribute(10, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                                __builder4.OpenComponent<MudCardContent>(11);
                                __builder4.AddAttribute(12, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                    __builder5.OpenElement(13, "div");
                                    __builder5.AddAttribute(14, "class", "d-flex align-items-center");
                                    __builder5.OpenComponent<MudSkeleton>(15);
                                    __builder5.AddAttribute(16, "Width", "40%");
                                    __builder5.AddAttribute(17, "Height", "40px;");
                                    __builder5.AddAttribute(18, "Class", "mr-4");
                                    __builder5.CloseComponent();
                                    __builder5.AddMarkupContent(19, "\r\n                        ");
                                    __builder5.OpenComponent<MudSkeleton>(20);
                                    __builder5.AddAttribute(21, "Width", "20%");
                                    __builder5.AddAttribute(22, "Height", "40px;");
                                    __builder5.CloseComponent();
                                    __builder5.CloseElement();
                                }
                                ));
                                __builder4.CloseComponent();
                            }
                            ));
                            __builder3.CloseComponent();
                        }
                        else
                        {
                            // Details card with zero elevation, holding the project title,
                            // readable ID and address rows followed by the plan download button.
                            __builder3.OpenComponent<MudPaper>(23);
                            __builder3.AddAttribute(24, "Class", "pa-4 mt-1");
                            __builder3.AddAttribute(25, "Elevation", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(0));
                            __builder3.AddAttribute(26, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                                __builder4.OpenComponent<MudText>(27);
                                __builder4.AddAttribute(28, "Typo", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Typo>(MudBlazor.Typo.h6));
                                __builder4.AddAttribute(29, "Class", "mb-8");
                                __builder4.AddAttribute(30, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                    __builder5.AddMarkupContent(31, "<b>Project Details</b>");
                                }
                                ));
                                __builder4.CloseComponent();
                                __builder4.AddMarkupContent(32, "\r\n                ");
                                __builder4.OpenElement(33, "div");
                                // Each row places a quarter-width bold label beside its value,
                                // using the same classes for title, ID and address.
                                __builder4.AddAttribute(34, "class", "center-content-vertical mb-5 mt-5");
                                __builder4.OpenComponent<MudText>(35);
                                __builder4.AddAttribute(36, "Class", "w-25");
                                __builder4.AddAttribute(37, "Typo", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Typo>(MudBlazor.Typo.subtitle1));
                                __builder4.AddAttribute(38, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                    __builder5.AddMarkupContent(39, "<b>Project Title</b>");
                                }
                                ));
                                __builder4.CloseComponent();
                                __builder4.AddMarkupContent(40, "\r\n                    ");
                                __builder4.OpenComponent<MudText>(41);
                                __builder4.AddAttribute(42, "Typo", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Typo>(MudBlazor.Typo.subtitle1));
                                __builder4.AddAttribute(43, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                    // The title shown here comes from the project loaded in
                                    // LoadDataAsync, not from the plan; the download file name
                                    // uses project.Title instead.
                                    __builder5.AddContent(44, this.project.TitleComponents.Entity);
                                }
                                ));
                                __builder4.CloseComponent();
                                __builder4.CloseElement();
                                __builder4.AddMarkupContent(45, "\r\n                ");
                                __builder4.OpenElement(46, "div");
                                __builder4.AddAttribute(47, "class", "center-content-vertical mb-5 mt-5");
                                __builder4.OpenComponent<MudText>(48);
                                __builder4.AddAttribute(49, "Class", "w-25");
                                __builder4.AddAttribute(50, "Typo", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Typo>(MudBlazor.Typo.subtitle1));
                                __builder4.AddAttribute(51, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                    __builder5.AddMarkupContent(52, "<b>Project ID</b>");
                                }
                                ));
                                __builder4.CloseComponent();
                                __builder4.AddMarkupContent(53, "\r\n                    ");
                                __builder4.OpenComponent<MudText>(54);
                                __builder4.AddAttribute(55, "Typo", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Typo>(MudBlazor.Typo.subtitle1));
                                __builder4.AddAttribute(56, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                    // The ID comes from the plan's ReadableProjectId, so it shows
                                    // as soon as the plan lookup succeeds, even if the project
                                    // lookup fails.
                                    __builder5.AddContent(57, this.projectDesignReviewPlan.ReadableProjectId);
                                }
                                ));
                                __builder4.CloseComponent();
                                __builder4.CloseElement();
                                __builder4.AddMarkupContent(58, "\r\n                ");
                                __builder4.OpenElement(59, "div");
                                __builder4.AddAttribute(60, "class", "center-content-vertical mb-5 mt-5");
                                __builder4.OpenComponent<MudText>(61);
                                __builder4.AddAttribute(62, "Class", "w-25");
                                __builder4.AddAttribute(63, "Typo", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Typo>(MudBlazor.Typo.subtitle1));
                                __builder4.AddAttribute(64, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                    __builder5.AddMarkupContent(65, "<b>Project Address</b>");
                                }
                                ));
                                __builder4.CloseComponent();
                                __builder4.AddMarkupContent(66, "\r\n                    ");
                                __builder4.OpenComponent<MudText>(67);
                                __builder4.AddAttribute(68, "Typo", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Typo>(MudBlazor.Typo.subtitle1));
                                __builder4.AddAttribute(69, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                    __builder5.AddContent(70, this.projectDesignReviewPlan.ProjectLocation.ToString());
                                }
                                ));
                                __builder4.CloseComponent();
                                __builder4.CloseElement();
                                __builder4.AddMarkupContent(71, "\r\n                ");
                                __builder4.OpenElement(72, "div");
                                __builder4.AddAttribute(73, "class", "mb-5 mt-5");
                                __builder4.OpenComponent<LoadingButton>(74);
                                __builder4.AddAttribute(75, "ButtonType", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.ButtonType>(MudBlazor.ButtonType.Button));
                                __builder4.AddAttribute(76, "Variant", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Variant>(MudBlazor.Variant.Filled));
                                __builder4.AddAttribute(77, "Color", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Color>(MudBlazor.Color.Primary));
                                __builder4.AddAttribute(78, "ShowIcon", true);
                                // Same icon markup as the two download buttons in the
                                // supporting-documents panel, so all download actions look alike.
                                __builder4.AddAttribute(79, "Icon", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("<g><path d=\"M0,0h24v24H0V0z\" fill=\"none\"/></g><g><path d=\"M18,2h-8L4,8v12c0,1.1,0.9,2,2,2h12c1.1,0,2-0.9,2-2V4C20,2.9,19.1,2,18,2z M12,17l-4-4h3V9.02L13,9v4h3L12,17z\"/></g>"));
                                // This button uses OnClick with an EventCallback created for this
                                // component. Blazor therefore re-renders this page after
                                // DownloadPDRP completes without an explicit StateHasChanged,
                                // unlike the OnClickFunc buttons below.
                                __builder4.AddAttribute(80, "OnClick", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.String>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.String>(this, async () => await DownloadPDRP())));
                                __builder4.AddAttribute(81, "Text", "DOWNLOAD PROJECT DESIGN AND REVIEW PLAN");
                                __builder4.AddAttribute(82, "LoadingText", "Downloading...");
                                __builder4.CloseComponent();
                                __builder4.CloseElement();
                            }
                            ));
                            __builder3.CloseComponent();
                        }
                    }

                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(83, "\r\n    ");
                // Trailing spacer that closes the first row, so the second row starts with its own
                // leading spacer.
                __builder2.OpenComponent<MudItem>(84);
                __builder2.AddAttribute(85, "lg", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(this.LGThird));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(86, "\r\n\r\n    ");
                // Second row repeats the spacer layout around the supporting-documents panel,
                // keeping it aligned under the details card.
                __builder2.OpenComponent<MudItem>(87);
                __builder2.AddAttribute(88, "lg", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(this.LGFirst));
                __builder2.AddAttribute(89, "Class", "d-flex mt-6");
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(90, "\r\n    ");
                __builder2.OpenComponent<MudItem>(91);
                __builder2.AddAttribute(92, "lg", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(this.LGSecond));
                __builder2.AddAttribute(93, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {

                    {
                        // Skeleton branch for the panel: a taller set of bars that stands in for
                        // its headings and buttons while data loads.
                        if (this.isLoading)
                        {
                            __builder3.OpenComponent<MudCard>(94);
                            __builder3.AddAttribute(95, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                                __builder4.OpenComponent<MudCardContent>(96);
                                __builder4.AddAttribute(97, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                    __builder5.OpenElement(98, "div");
                                    __builder5.AddAttribute(99, "class", "d-flex align-items-center");
                                    __builder5.OpenComponent<MudSkeleton>(100);
                                    __builder5.AddAttribute(101, "Width", "40%");
                                    __builder5.AddAttribute(102, "Height", "40px;");
                                    __builder5.AddAttribute(103, "Class", "mr-4");
                                    __builder5.CloseComponent();
                                    __builder5.AddMarkupContent(104, "\r\n                        ");
                                    __builder5.OpenComponent<MudSkeleton>(105);
                                    __builder5.AddAttribute(106, "Width", "20%");
                                    __builder5.AddAttribute(107, "Height", "40px;");
                                    __builder5.CloseComponent();
                                    __builder5.CloseElement();
                                    __builder5.AddMarkupContent(108, "\r\n                    ");
                                    __builder5.OpenComponent<MudSkeleton>(109);
                                    __builder5.AddAttribute(110, "Width", "80%");
                                    __builder5.AddAttribute(111, "Height", "40px;");
                                    __builder5.CloseComponent();
                                    __builder5.AddMarkupContent(112, "\r\n                    ");
                                    __builder5.OpenComponent<MudSkeleton>(113);
                                    __builder5.AddAttribute(114, "Width", "40%");
                                    __builder5.AddAttribute(115, "Height", "20px;");
                                    __builder5.CloseComponent();
                                    __builder5.AddMarkupContent(116, "\r\n                    ");
                                    __builder5.OpenComponent<MudSkeleton>(117);
                                    __builder5.AddAttribute(118, "Width", "40%");
                                    __builder5.AddAttribute(119, "Height", "30px;");
                                    __builder5.CloseComponent();
                                    __builder5.AddMarkupContent(120, "\r\n                    ");
                                    __builder5.OpenComponent<MudSkeleton>(121);
                                    __builder5.AddAttribute(122, "Width", "40%");
                                    __builder5.AddAttribute(123, "Height", "30px;");
                                    __builder5.CloseComponent();
                                    __builder5.AddMarkupContent(124, "\r\n                    ");
                                    __builder5.OpenComponent<MudSkeleton>(125);
                                    __builder5.AddAttribute(126, "Width", "40%");
                                    __builder5.AddAttribute(127, "Height", "30px;");
                                    __builder5.CloseComponent();
                                    __builder5.AddMarkupContent(128, "\r\n                    ");
                                    __builder5.OpenComponent<MudSkeleton>(129);
                                    __builder5.AddAttribute(130, "Width", "40%");
                                    __builder5.AddAttribute(131, "Height", "30px;");
                                    __builder5.CloseComponent();
                                    __builder5.AddMarkupContent(132, "\r\n                    ");
                                    __builder5.OpenComponent<MudSkeleton>(133);
                                    __builder5.AddAttribute(134, "Width", "40%");
                                    __builder5.AddAttribute(135, "Height", "20px;");
                                    __builder5.CloseComponent();
                                    __builder5.AddMarkupContent(136, "\r\n                    ");
                                    __builder5.OpenComponent<MudSkeleton>(137);
                                    __builder5.AddAttribute(138, "Width", "60%");
                                    __builder5.AddAttribute(139, "Height", "30px;");
                                    __builder5.CloseComponent();
                                }
                                ));
                                __builder4.CloseComponent();
                            }
                            ));
                            __builder3.CloseComponent();
                        }
                        else
                        {
                            // Expansion container with zero elevation holding a single panel. The
                            // panel can be collapsed, but its content is only built when the plan
                            // has loaded.
                            __builder3.OpenComponent<MudExpansionPanels>(140);
                            __builder3.AddAttribute(141, "Elevation", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(0));
                            __builder3.AddAttribute(142, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                                __builder4.OpenComponent<MudExpansionPanel>(143);
                                __builder4.AddAttribute(144, "Class", "pa-1");
                                // The built-in expand arrow is hidden because the header draws its
                                // own icon, which follows isOpenPDRP.
                                __builder4.AddAttribute(145, "HideIcon", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true));
                                __builder4.AddAttribute(146, "Expanded", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(this.isOpenPDRP));
                                // Writes the panel's new expanded state back to isOpenPDRP. This
                                // keeps the header icon matched to the panel after the user
                                // toggles it, and the value survives re-renders.
                                __builder4.AddAttribute(147, "ExpandedChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Boolean>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Boolean>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => this.isOpenPDRP = __value, this.isOpenPDRP))));
                                __builder4.AddAttribute(148, "TitleContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                    __builder5.OpenElement(149, "div");
                                    __builder5.AddAttribute(150, "class", "d-flex");
                                    __builder5.OpenComponent<MudText>(151);
                                    __builder5.AddAttribute(152, "Typo", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Typo>(MudBlazor.Typo.h6));
                                    __builder5.AddAttribute(153, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                        __builder6.AddMarkupContent(154, "<b>Supporting Documents</b>");
                                    }
                                    ));
                                    __builder5.CloseComponent();
                                    __builder5.AddMarkupContent(155, "\r\n                            ");
                                    __builder5.OpenComponent<MudIcon>(156);
                                    __builder5.AddAttribute(157, "Style", "width: 22.85px; height: 20px;");
                                    // Picks one of two fixed icon markups from isOpenPDRP, so the
                                    // icon changes with each expand or collapse.
                                    __builder5.AddAttribute(158, "Icon", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(this.isOpenPDRP ? "<rect fill=\"none\" height=\"24\" width=\"24\"/><path d=\"M22,3.41l-5.29,5.29L20,12h-8V4l3.29,3.29L20.59,2L22,3.41z M3.41,22l5.29-5.29L12,20v-8H4l3.29,3.29L2,20.59L3.41,22z\"/>" : "<rect fill=\"none\" height=\"24\" width=\"24\"/><polygon points=\"21,11 21,3 13,3 16.29,6.29 6.29,16.29 3,13 3,21 11,21 7.71,17.71 17.71,7.71\"/>"));
                                    __builder5.AddAttribute(159, "class", "ml-auto");
                                    __builder5.CloseComponent();
                                    __builder5.CloseElement();
                                }
                                ));
                                // Panel body: a column of headings, each followed by a button or
                                // text for its section, in the order description, records, data
                                // quality, measurements, calibration and GHG calculations.
                                __builder4.AddAttribute(160, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                    __builder5.OpenElement(161, "div");
                                    __builder5.AddAttribute(162, "class", "d-flex align-items-start flex-column mb-2");
                                    __builder5.OpenComponent<MudText>(163);
                                    __builder5.AddAttribute(164, "Class", "mb-2");
                                    __builder5.AddAttribute(165, "Typo", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Typo>(MudBlazor.Typo.subtitle1));
                                    __builder5.AddAttribute(166, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                        __builder6.AddMarkupContent(167, "<b>Project Description</b>");
                                    }
                                    ));
                                    __builder5.CloseComponent();
                                    __builder5.AddMarkupContent(168, "\r\n                            ");
                                    __builder5.OpenComponent<LoadingButton>(169);
                                    __builder5.AddAttribute(170, "Class", "mb-3 d-flex justify-content-start");
                                    __builder5.AddAttribute(171, "ButtonType", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.ButtonType>(MudBlazor.ButtonType.Button));
                                    __builder5.AddAttribute(172, "Variant", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Variant>(MudBlazor.Variant.Filled));
                                    __builder5.AddAttribute(173, "Color", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Color>(MudBlazor.Color.Primary));
                                    // OnClickFunc is a plain delegate called by the child button,
                                    // not an EventCallback tied to this component. The explicit
                                    // StateHasChanged is what re-renders this page and pushes the
                                    // new Open value to the drawer.
                                    __builder5.AddAttribute(174, "OnClickFunc", (System.Func<System.Threading.Tasks.Task>)(async () => {
                                        if (ProjectDetailsPINDrawer is not null)
                                        {
                                            // The drawer receives the plan before the flag flips,
                                            // so its content is ready when it opens. A second
                                            // click flips the flag back and closes it, and a null
                                            // reference makes the click do nothing.
                                            await ProjectDetailsPINDrawer.PrepareAsync(projectDesignReviewPlan, project);
                                            this.viewProjectPINDetails = !this.viewProjectPINDetails;
                                            StateHasChanged();
                                        }
                                    }
                                    ));
                                    __builder5.AddAttribute(175, "Text", "View Project Description Supporting Documents");
                                    __builder5.AddAttribute(176, "LoadingText", "Opening...");
                                    __builder5.AddAttribute(177, "ShowArrowIcon", true);
                                    __builder5.CloseComponent();
                                    __builder5.AddMarkupContent(178, "\r\n\r\n                            ");
                                    __builder5.OpenComponent<MudText>(179);
                                    __builder5.AddAttribute(180, "Class", "mb-2 mt-6");
                                    __builder5.AddAttribute(181, "Typo", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Typo>(MudBlazor.Typo.subtitle1));
                                    __builder5.AddAttribute(182, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                        __builder6.AddMarkupContent(183, "<b>Managing Data Quality and Uncertainty</b>");
                                    }
                                    ));
                                    __builder5.CloseComponent();
                                    // The records button only appears when at least one
                                    // data-quality question has RecordProvided set. A null plan, a
                                    // null ManagingDataQuality or no flagged question shows the
                                    // "No records requested" text instead.
                                    if (projectDesignReviewPlan is not null && projectDesignReviewPlan.ManagingDataQuality is not null && projectDesignReviewPlan.ManagingDataQuality.Questions.Any(x => x.RecordProvided))
                                    {
                                        __builder5.OpenComponent<LoadingButton>(184);
                                        __builder5.AddAttribute(185, "Class", "mb-3 d-flex justify-content-start");
                                        __builder5.AddAttribute(186, "ButtonType", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.ButtonType>(MudBlazor.ButtonType.Button));
                                        __builder5.AddAttribute(187, "Variant", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Variant>(MudBlazor.Variant.Filled));
                                        __builder5.AddAttribute(188, "Color", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Color>(MudBlazor.Color.Primary));
                                        __builder5.AddAttribute(189, "ShowIcon", true);
                                        __builder5.AddAttribute(190, "Icon", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("<g><path d=\"M0,0h24v24H0V0z\" fill=\"none\"/></g><g><path d=\"M18,2h-8L4,8v12c0,1.1,0.9,2,2,2h12c1.1,0,2-0.9,2-2V4C20,2.9,19.1,2,18,2z M12,17l-4-4h3V9.02L13,9v4h3L12,17z\"/></g>"));
                                        // Passed as a method group; DownloadRequestedRecords calls
                                        // StateHasChanged itself when it updates its progress
                                        // fields.
                                        __builder5.AddAttribute(191, "OnClickFunc", (System.Func<System.Threading.Tasks.Task>)DownloadRequestedRecords);
                                        __builder5.AddAttribute(192, "Text", "Download Requested Records");
                                        __builder5.AddAttribute(193, "LoadingText", "Downloading...");
                                        __builder5.CloseComponent();
                                    }
                                    else
                                    {
                                        __builder5.OpenComponent<MudText>(194);
                                        __builder5.AddAttribute(195, "Class", "mb-2 mt-2");
                                        __builder5.AddAttribute(196, "Style", "font-size: 14px; font-weight: 400;");
                                        __builder5.AddAttribute(197, "Typo", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Typo>(MudBlazor.Typo.subtitle1));
                                        __builder5.AddAttribute(198, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                            __builder6.AddContent(199, "No records requested");
                                        }
                                        ));
                                        __builder5.CloseComponent();
                                    }
                                    __builder5.OpenComponent<MudText>(200);
                                    __builder5.AddAttribute(201, "Class", "mb-2 mt-6");
                                    __builder5.AddAttribute(202, "Typo", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Typo>(MudBlazor.Typo.subtitle1));
                                    __builder5.AddAttribute(203, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                        __builder6.AddMarkupContent(204, "<b>Data Quality Management</b>");
                                    }
                                    ));
                                    __builder5.CloseComponent();
                                    __builder5.AddMarkupContent(205, "\r\n                            ");
                                    __builder5.OpenComponent<LoadingButton>(206);
                                    __builder5.AddAttribute(207, "Class", "mb-2 d-flex justify-content-start");
                                    __builder5.AddAttribute(208, "ButtonType", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.ButtonType>(MudBlazor.ButtonType.Button));
                                    __builder5.AddAttribute(209, "Variant", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Variant>(MudBlazor.Variant.Filled));
                                    __builder5.AddAttribute(210, "Color", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Color>(MudBlazor.Color.Primary));
                                    __builder5.AddAttribute(211, "ShowIcon", true);
                                    __builder5.AddAttribute(212, "Icon", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("<g><path d=\"M0,0h24v24H0V0z\" fill=\"none\"/></g><g><path d=\"M18,2h-8L4,8v12c0,1.1,0.9,2,2,2h12c1.1,0,2-0.9,2-2V4C20,2.9,19.1,2,18,2z M12,17l-4-4h3V9.02L13,9v4h3L12,17z\"/></g>"));
                                    // Downloads the shared data-quality document that
                                    // LoadDataAsync fetched by a fixed identifier, whatever
                                    // records this plan has.
                                    __builder5.AddAttribute(213, "OnClickFunc", (System.Func<System.Threading.Tasks.Task>)(async () => await DownloadDataQuality()));
                                    __builder5.AddAttribute(214, "Text", "download data quality management documents");
                                    __builder5.AddAttribute(215, "LoadingText", "Downloading...");
                                    __builder5.CloseComponent();
                                    __builder5.AddMarkupContent(216, "\r\n\r\n                             ");
                                    __builder5.OpenComponent<MudText>(217);
                                    __builder5.AddAttribute(218, "Class", "mb-2 mt-6");
                                    __builder5.AddAttribute(219, "Typo", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Typo>(MudBlazor.Typo.subtitle1));
                                    __builder5.AddAttribute(220, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                        __builder6.AddMarkupContent(221, "<b>MINS measurement plan/map</b>");
                                    }
                                    ));
                                    __builder5.CloseComponent();
                                    __builder5.AddMarkupContent(222, "\r\n                             ");
                                    __builder5.OpenComponent<LoadingButton>(223);
                                    __builder5.AddAttribute(224, "Class", "mb-2 d-flex justify-content-start");
                                    __builder5.AddAttribute(225, "ButtonType", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.ButtonType>(MudBlazor.ButtonType.Button));
                                    __builder5.AddAttribute(226, "Variant", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Variant>(MudBlazor.Variant.Filled));
                                    __builder5.AddAttribute(227, "Color", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Color>(MudBlazor.Color.Primary));
                                    __builder5.AddAttribute(228, "OnClickFunc", (System.Func<System.Threading.Tasks.Task>)(async () =>
                                    {
                                        if (MeasurementsViewDrawer is not null)
                                        {
                                            // The drawer title is built from the project entity
                                            // and plan version. For example, entity "Site A",
                                            // MajorVersion 2 and MinorVersion 1 give "Site A V2.1
                                            // / Measurements". The list passed is the one
                                            // LoadDataAsync filled, or an empty list if that
                                            // request failed.
                                            await this.MeasurementsViewDrawer.PrepareAsync($"{this.project.TitleComponents.Entity} V{projectDesignReviewPlan.MajorVersion}.{projectDesignReviewPlan.MinorVersion} / Measurements", measurements, null);
                                            this.viewMeasurementsView = !this.viewMeasurementsView;
                                            StateHasChanged();
                                        }
                                    }
                                    ));
                                    __builder5.AddAttribute(229, "Text", "View Maps and Results");
                                    __builder5.AddAttribute(230, "LoadingText", "Opening...");
                                    __builder5.AddAttribute(231, "ShowArrowIcon", true);
                                    __builder5.CloseComponent();
                                    __builder5.AddMarkupContent(232, "\r\n\r\n                             ");
                                    __builder5.OpenComponent<MudText>(233);
                                    __builder5.AddAttribute(234, "Class", "mb-2 mt-6");
                                    __builder5.AddAttribute(235, "Typo", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Typo>(MudBlazor.Typo.subtitle1));
                                    __builder5.AddAttribute(236, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                        __builder6.AddMarkupContent(237, "<b>MINS calibration schedule</b>");
                                    }
                                    ));
                                    __builder5.CloseComponent();
                                    __builder5.AddMarkupContent(238, "\r\n                             ");
                                    __builder5.OpenComponent<LoadingButton>(239);
                                    __builder5.AddAttribute(240, "Class", "mb-5 d-flex justify-content-start");
                                    __builder5.AddAttribute(241, "ButtonType", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.ButtonType>(MudBlazor.ButtonType.Button));
                                    __builder5.AddAttribute(242, "Variant", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Variant>(MudBlazor.Variant.Filled));
                                    __builder5.AddAttribute(243, "Color", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Color>(MudBlazor.Color.Primary));
                                    __builder5.AddAttribute(244, "OnClickFunc", (System.Func<System.Threading.Tasks.Task>)(async () =>
                                    {
                                        if (MINSCertificates is not null)
                                        {
                                            // Passes the unit's calibration certificate, a title
                                            // built like the measurements one, and the unit's id,
                                            // serial number and name. The unit is the one loaded
                                            // from the plan's first measurement unit, or the empty
                                            // default when none was loaded.
                                            await this.MINSCertificates.PrepareAsync(minsUnit.CalibrationCertificate!, $"{project.TitleComponents.Entity} V{projectDesignReviewPlan.MajorVersion}.{projectDesignReviewPlan.MinorVersion} / MINS Certificates", minsUnit.Id, minsUnit.SerialNumber, minsUnit.Name);
                                            this.viewMINSCertificates = !this.viewMINSCertificates;
                                            StateHasChanged();
                                        }
                                    }
                                    ));
                                    __builder5.AddAttribute(245, "Text", "View MINS calibration schedule");
                                    __builder5.AddAttribute(246, "LoadingText", "Opening...");
                                    __builder5.AddAttribute(247, "ShowArrowIcon", true);
                                    __builder5.CloseComponent();
                                    __builder5.AddMarkupContent(248, "\r\n\r\n                             ");
                                    __builder5.OpenComponent<MudText>(249);
                                    __builder5.AddAttribute(250, "Class", "mb-2 mt-6");
                                    __builder5.AddAttribute(251, "Typo", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Typo>(MudBlazor.Typo.subtitle1));
                                    __builder5.AddAttribute(252, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                        __builder6.AddMarkupContent(253, "<b>GHG Calculations</b>");
                                    }
                                    ));
                                    __builder5.CloseComponent();
                                    __builder5.AddMarkupContent(254, "\r\n                             ");
                                    __builder5.OpenComponent<LoadingButton>(255);
                                    __builder5.AddAttribute(256, "Class", "mb-5 d-flex justify-content-start");
                                    __builder5.AddAttribute(257, "ButtonType", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.ButtonType>(MudBlazor.ButtonType.Button));
                                    __builder5.AddAttribute(258, "Variant", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Variant>(MudBlazor.Variant.Filled));
                                    __builder5.AddAttribute(259, "Color", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Color>(MudBlazor.Color.Primary));
                                    __builder5.AddAttribute(260, "OnClickFunc", (System.Func<System.Threading.Tasks.Task>)(async () =>
                                    {
                                        // Unlike the other drawer buttons, this one flips the flag
                                        // and renders first, then calls the synchronous Prepare
                                        // with the fixed form value "pdrp". The null-conditional
                                        // call skips preparation while the reference is unset, but
                                        // the flag still flips.
                                        viewGHGCalculations = !viewGHGCalculations;
                                        StateHasChanged();
                                        GHGCalculationsDrawer?.Prepare(projectDesignReviewPlan, projectDesignReviewPlan.ClaimId, GhgId, "pdrp");
                                    }
                                    ));
                                    __builder5.AddAttribute(261, "Text", "View GHG Calculations");
                                    __builder5.AddAttribute(262, "LoadingText", "Downloading...");
                                    __builder5.AddAttribute(263, "ShowArrowIcon", true);
                                    __builder5.CloseComponent();
                                    __builder5.CloseElement();
                                }
                                ));
                                __builder4.CloseComponent();
                            }
                            ));
                            __builder3.CloseComponent();
                        }
                    }

                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(264, "\r\n    ");
                // Trailing spacer that closes the second row, matching the first.
                __builder2.OpenComponent<MudItem>(265);
                __builder2.AddAttribute(266, "lg", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(this.LGThird));
                __builder2.CloseComponent();
            }
            ));
            __builder.CloseComponent();
            __builder.AddMarkupContent(267, "\r\n\r\n");
            // The drawers are rendered after the grid and outside both loading branches. They
            // exist and their references are captured from the first render on, even while the
            // skeletons are shown.
            __builder.OpenComponent<ProjectDetailsPINDrawer>(268);
            __builder.AddAttribute(269, "Open", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(this.viewProjectPINDetails));
            // OpenChanged writes the drawer's own open state back to viewProjectPINDetails, so a
            // drawer closed from inside opens again on the next click rather than needing two
            // clicks.
            __builder.AddAttribute(270, "OpenChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Boolean>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Boolean>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => this.viewProjectPINDetails = __value, this.viewProjectPINDetails))));
            // Assigns the field once the drawer instance exists; the panel button reads it to call
            // PrepareAsync.
            __builder.AddComponentReferenceCapture(271, (__value) => {
                ProjectDetailsPINDrawer = (Zaldetor.Web.UI.Commons.Client.Shared.CreditClaims.Project.ProjectDetailsPINDrawer)__value;
            }
            );
            __builder.CloseComponent();
            __builder.AddMarkupContent(272, "\r\n");
            // Certificates drawer, opened by the calibration schedule button after it passes in
            // the unit's certificate and identifiers.
            __builder.OpenComponent<MINSCertificates>(273);
            __builder.AddAttribute(274, "Open", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(this.viewMINSCertificates));
            __builder.AddAttribute(275, "OpenChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Boolean>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Boolean>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => this.viewMINSCertificates = __value, this.viewMINSCertificates))));
            __builder.AddComponentReferenceCapture(276, (__value) => {
                MINSCertificates = (Zaldetor.Web.UI.Commons.Client.Shared.CreditClaims.Calibration.MINSCertificates)__value;
            }
            );
            __builder.CloseComponent();
            __builder.AddMarkupContent(277, "\r\n");
            // Bound to viewProjectCalibration in the same way as the other drawers, with its
            // reference kept in CalibrationHistoryView.
            __builder.OpenComponent<CalibrationHistoryView>(278);
            __builder.AddAttribute(279, "Open", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(this.viewProjectCalibration));
            __builder.AddAttribute(280, "OpenChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Boolean>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Boolean>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => this.viewProjectCalibration = __value, this.viewProjectCalibration))));
            __builder.AddComponentReferenceCapture(281, (__value) => {
                CalibrationHistoryView = (Zaldetor.Web.UI.Commons.Client.Shared.CreditClaims.Calibration.CalibrationHistoryView)__value;
            }
            );
            __builder.CloseComponent();
            __builder.AddMarkupContent(282, "\r\n");
            // Measurements drawer; the maps and results button fills it with the loaded
            // measurements before opening it.
            __builder.OpenComponent<MeasurementsViewDrawer>(283);
            __builder.AddAttribute(284, "Open", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(this.viewMeasurementsView));
            __builder.AddAttribute(285, "OpenChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Boolean>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Boolean>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => this.viewMeasurementsView = __value, this.viewMeasurementsView))));
            __builder.AddComponentReferenceCapture(286, (__value) => {
                MeasurementsViewDrawer = (Zaldetor.Web.UI.Commons.Client.Shared.CreditClaims.Measurements.MeasurementsViewDrawer)__value;
            }
            );
            __builder.CloseComponent();
            __builder.AddMarkupContent(287, "\r\n");
            // GHG calculations drawer. It is opened both by its panel button and by
            // NavigateToFormAction when Form is set.
            __builder.OpenComponent<GHGCalculationsDrawer>(288);
            __builder.AddAttribute(289, "Open", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(this.viewGHGCalculations));
            __builder.AddAttribute(290, "OpenChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Boolean>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Boolean>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => this.viewGHGCalculations = __value, this.viewGHGCalculations))));
            __builder.AddComponentReferenceCapture(291, (__value) => {
                GHGCalculationsDrawer = (Zaldetor.Web.UI.Commons.Client.Shared.CreditClaims.GHG.GHGCalculationsDrawer)__value;
            }
            );
            __builder.CloseComponent();
        }

        /// <summary>
        /// Entry point for a parent that holds a reference to this component. It stores the five
        /// values into the parameter properties and then loads, so when the returned task completes
        /// the data, and the GHG drawer when Form is set, are ready.
        /// </summary>
        public async Task PrepareAsync(string pdrpId, string form, string ghgId, string ghgName, string action)
        {
            PdrpId = pdrpId;
            Form = form;
            GhgId = ghgId;
            GhgName = ghgName;
            Action = action;

            await LoadDataAsync();
        }
        /// <summary>
        /// Progress values set only by DownloadRequestedRecords: the total is the number of
        /// questions with a provided record, DownloadedBlobs is reset to zero, and
        /// IndeterminateProgress turns false when a records download starts.
        /// </summary>
        protected int TotalCountOfBlobs;
        protected int DownloadedBlobs;
        protected bool IndeterminateProgress = true;
        /// <summary>
        /// Loads the page data in a fixed order because each step depends on the plan. The plan
        /// supplies the project and owner ids, the baseline measurement ids and the unit id that
        /// the later requests use.
        /// </summary>
        private async Task LoadDataAsync()
        {
            // Set again at the start so a repeated call through PrepareAsync marks the page as
            // loading until this run ends.
            isLoading = true;
            // With an empty PdrpId no request is sent; only the flag is cleared and the page
            // renders its defaults.
            if (!string.IsNullOrEmpty(PdrpId))
            {
                var response = await Mediatr.Send(new GetPdrpByIdRequestCommand
                {
                    PdrpId = PdrpId
                });

                // A failed plan lookup ends the method here, before any other request is sent,
                // and leaves the loading state so the page renders its defaults.
                if(!response.Data.IsSuccess)
                {
                    isLoading = false;
                    StateHasChanged();
                    return;
                }

                // Every later request and most of the rendered values come from this plan object.
                projectDesignReviewPlan = response.Data.Pdrp;

                // This local variable shadows the project property, so the assignment below must
                // keep the this qualifier to update the page's project.
                var project = await Mediatr.Send(new GetProjectRequestCommand
                {
                    ProjectId = projectDesignReviewPlan.ProjectId,
                    ProjectOwnerId = projectDesignReviewPlan.ProjectOwnerId
                });

                // A failed project lookup also ends the method, so measurements, unit and
                // data-quality values keep their earlier contents.
                if (!project.Data.IsSuccess) 
                {
                    isLoading = false;
                    StateHasChanged();
                    return;
                }

                this.project = project.Data.Project;

                // One request carries all baseline measurement ids. An empty BaselineMeasurements
                // list sends an empty array.
                var measurementsResponse = await Mediatr.Send(new GetMeasurementsByIdsRequestCommand
                {
                    MeasurementId = projectDesignReviewPlan.BaselineMeasurements.Select(c => c.Id).ToArray()
                });
                // On failure measurements keeps its previous value, which is the empty list on the
                // first load.
                if(measurementsResponse.Data.IsSuccess)
                {
                    measurements = measurementsResponse.Data.Measurements;
                }
                // Only the unit of the first measurement-unit entry is fetched; the calibration
                // button shows that single unit.
                if (projectDesignReviewPlan.MeasurementMinsUnits?.Count > 0)
                {
                    var minsUnitResponse = await Mediatr.Send(new GetMinsUnitRequetCommand
                    {
                        MinsUnitId = projectDesignReviewPlan.MeasurementMinsUnits[0].MinsUnitId
                    });
                    if (minsUnitResponse.Data.IsSuccess)
                    {
                        minsUnit = minsUnitResponse.Data.MinsUnit;
                    }
                }

                // The data-quality record is looked up by a fixed identifier rather than by this
                // plan, so every plan on this page offers the same document.
                var managingDataQualityResponse = await Mediatr.Send(new GetDataQualityManagementRequestCommand { Id = "zaldetor-Documents" });
                // On failure dataQualityManagement keeps its current instance, which
                // DownloadDataQuality then uses.
                if (managingDataQualityResponse.Data.IsSuccess)
                {
                    dataQualityManagement = managingDataQualityResponse.Data.DataQualityManagement;
                }

                // Runs last so the GHG drawer receives the fully loaded plan and the project title
                // for its heading.
                await NavigateToFormAction();
            }

            // The explicit StateHasChanged is needed because this method is reached through
            // PrepareAsync rather than a lifecycle method or an event callback, so Blazor would
            // not re-render on its own.
            isLoading = false;
            StateHasChanged();
        }

        /// <summary>
        /// Downloads all provided records as one archive. The plan's ManagingDataQuality.Records
        /// path is fetched in a single request and the content is saved as a zip file.
        /// </summary>
        private async Task DownloadRequestedRecords()
        {
            // This check accepts any question list that is not empty, while the button itself only
            // shows when at least one question has a provided record.
            if (projectDesignReviewPlan != null && projectDesignReviewPlan.ManagingDataQuality != null && projectDesignReviewPlan.ManagingDataQuality.Questions.Any())
            {
                // Example: five questions, two with RecordProvided, set TotalCountOfBlobs to 2.
                // The render that follows shows the new progress state before the request starts.
                TotalCountOfBlobs = projectDesignReviewPlan.ManagingDataQuality.Questions.Count(x => x.RecordProvided);
                IndeterminateProgress = false;
                DownloadedBlobs = 0;
                StateHasChanged();

                // The whole archive comes from the one Records path, so the count above does not
                // change the number of requests.
                var response = await Mediatr.Send(new GetFileContentRequestCommand { Path = projectDesignReviewPlan.ManagingDataQuality.Records });
                // Reset once the single request returns, whether or not it succeeded, and rendered
                // again so the progress state clears.
                TotalCountOfBlobs = 0;
                StateHasChanged();

                if (response.Data.IsSuccess) 
                {

                    // Saved under a fixed file name with the zip content type, whatever name the
                    // stored path has.
                    await DownloadFileService.DownloadFile(
                        "Managing data quality and Uncertainty.zip",
                        response.Data.Content,
                        FileMaxSizes.MB80,
                        "application/zip",
                        null
                    );
                }
                else
                {
                    // Shown when the file request fails; the message asks the user to retry later.
                    Toaster.Add(
                        $"Cannot download Managing data quality and Uncertainty Document. Please, try again later.",
                        Severity.Error
                    );
                }

            }
            else
            {
                // Reached when the plan or its ManagingDataQuality is null, or has no questions;
                // the message is shown without any request being sent.
                Toaster.Add(
                    $"Cannot download Managing data quality and Uncertainty Document.",
                    Severity.Error
                );
            }

        }

        /// <summary>
        /// Downloads the shared data-quality document as a PDF named after the last segment of its
        /// stored path.
        /// </summary>
        private async Task DownloadDataQuality()
        {
            // dataQualityManagement starts as a new instance and is only replaced by a successful
            // response, so this check passes unless such a response set it to null.
            if (dataQualityManagement != null)
            {
                // Example: "docs/quality/plan.pdf" split on "/" gives "plan.pdf" as the last part;
                // a path without a slash is used whole as the file name.
                var title = dataQualityManagement.DataQualityManagementDocument.Split("/").LastOrDefault();
                // Uses a different request type from the records download, sent with the document
                // path as stored in the data-quality record.
                var response = await Mediatr.Send(new GetDocumentFileRequestCommand { Path = dataQualityManagement.DataQualityManagementDocument });
                if (response.Data.IsSuccess)
                {

                    // Saved with the PDF content type under the name taken from the path.
                    await DownloadFileService.DownloadFile(
                        title,
                        response.Data.Content,
                        FileMaxSizes.MB40,
                        "application/pdf",
                        null
                    );
                }
                else
                {
                    // Shown when the document request fails; the user can retry, since the record
                    // stays loaded.
                    Toaster.Add(
                        $"Cannot download Data Quality Management Document. Please, try again later.",
                        Severity.Error
                    );
                }

            }
            else
            {
                Toaster.Add(
                    $"Cannot download Data Quality Management Document.",
                    Severity.Error
                );
            }

        }

        /// <summary>
        /// Requests a rendered plan document for this plan and its project period, then saves the
        /// first returned file as a PDF.
        /// </summary>
        private async Task DownloadPDRP()
        {
            // The host URL is a fixed value, and IsDraft is always true for downloads from this
            // page.
            var response = await Mediatr.Send(new PdrpPlanRequestCommand
            {
                HostUrl = "https://reports.example/",
                Id = projectDesignReviewPlan.Id,
                ProjectPeriodId = projectDesignReviewPlan.ProjectPeriodId,
                IsDraft = true
            });
            if (response.Data.IsSuccess)
            {
                // Example: a project titled "Alpha" gives "Project Design and Review Plan
                // Alpha.pdf". The name uses project.Title, while the card shows
                // TitleComponents.Entity.
                await DownloadFileService.DownloadFile(
                    $"Project Design and Review Plan {project.Title}.pdf",
                    response.Data.Files.First(),
                    FileMaxSizes.MB40,
                    "application/pdf",
                    null
                );
            }
            else
            {
                // Example: a message "Plan not ready" becomes "Plan not ready. Please try again.";
                // an empty or null message falls back to the generic text.
                Toaster.Add(
                    !string.IsNullOrEmpty(response.Data.Message) ? $"{response.Data.Message}. Please try again." : "Failed to download file. Please try again.",
                    Severity.Error
                );
            }
        }

        /// <summary>
        /// Opens the GHG calculations drawer automatically when the page was prepared with a Form
        /// value.
        /// </summary>
        private async Task NavigateToFormAction()
        {
            // With no Form value the drawer stays closed until the user clicks its button.
            if (string.IsNullOrEmpty(Form))
            {
                return;
            }

            // The flag is flipped and rendered before preparing, as the GHG button does. Because
            // it is a toggle, a drawer that is already open is closed by this call.
            this.viewGHGCalculations = !this.viewGHGCalculations;
            StateHasChanged();

            // The drawers render outside the loading branch, so this reference is normally set
            // after the first render. If loading runs before then, preparation is skipped while
            // the flag still flips.
            if (this.GHGCalculationsDrawer is not null)
            {
                // Compared with the button, this path awaits PrepareAsync, passes a title such as
                // "Site A V2.1 / GHG Calculations", and sends the Form value in place of the fixed
                // "pdrp".
                await this.GHGCalculationsDrawer.PrepareAsync(projectDesignReviewPlan, $"{this.project.TitleComponents.Entity} V{projectDesignReviewPlan.MajorVersion}.{projectDesignReviewPlan.MinorVersion} / GHG Calculations", projectDesignReviewPlan.ClaimId, GhgId, Form);
            }
        }
    }
}

/*
 * A right-hand Blazor drawer, built by hand in BuildRenderTree, where a user picks a product from
 * a project design review plan and requests a carbon intensity score certificate for it. The
 * caller must first call Prepare, which supplies the product names and plan and resets the form
 * and totals. Picking a product runs ProductChanged, which sums the area of the fields linked to
 * that product and then calls GetTotalProduct, which averages the baseline output; both totals are
 * shown but are not sent. Generating first validates the form, then asks for confirmation in a
 * popover, then sends a MediatR command; on success the PDF is downloaded, the parent reloads its
 * data and the drawer closes.
 */
using System.Linq.Expressions;

using BlazorDownloadFile;

using Zaldetor.Model.CFT.Beefs;
using Zaldetor.Model.CFT.Crops;
using Zaldetor.Model.CFT.Dairys;
using Zaldetor.Model.CFT.Potatos;
using Zaldetor.Model.CFT.Rices;
using Zaldetor.Model.Projects.PDRP;
using Zaldetor.Web.UI.Commons.Client.CFT.Crops;
using Zaldetor.Web.UI.Commons.Client.Commands;
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PDRP.Model;
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Model;
using Zaldetor.Web.UI.Commons.Client.Shared.Misc;

using FluentValidation;

using MediatR;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using Zaldetor.Web.UI.Shared;
using Zaldetor.Web.UI.Shared.Geometry;

namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.PDRP
{
    /// <summary>
    /// Component with no Razor markup; all UI comes from BuildRenderTree, and the fields below are
    /// the state its render fragments read on each render.
    /// </summary>
    public class CarbonIntensityScoreDrawer : ComponentBase
    {
        bool isLoading = false;
        [Parameter]
        public bool Open { get; set; }
        [Parameter]
        public EventCallback<bool> OpenChanged { get; set; }
        [Parameter]
        public Func<Task> ReloadDataAsync { get; set; }

        /// <summary>
        /// Starts as an empty plan and is replaced by Prepare; ProductChanged, GetTotalProduct and
        /// the generate command all read from whatever plan Prepare last supplied.
        /// </summary>
        ProjectDesignReviewPlan pdrp = new ProjectDesignReviewPlan();
        /// <summary>
        /// Set by the component reference capture in BuildRenderTree, so it is null until the
        /// drawer content has rendered once; the Generate button depends on it to validate the
        /// form.
        /// </summary>
        MudForm form;
        /// <summary>
        /// Names shown in the product dropdown, replaced wholesale by Prepare. The special names
        /// "Potato", "Rice", "Beef" and "Milk" select their own branches in ProductChanged and
        /// GetTotalProduct; any other name is treated as a crop type.
        /// </summary>
        List<string> products = new List<string>();
        CarbonIntensityScoreItemFormModel cisFormModel = new CarbonIntensityScoreItemFormModel();
        /// <summary>
        /// One validator instance serves two roles: it does per-field validation inside MudForm,
        /// and it validates the whole model again in OnClickGenerateCIS before the command is sent.
        /// </summary>
        CarbonIntensityScoreItemFormModel.CarbonIntensityScoreItemFluentValidator cisFluentValidator = new CarbonIntensityScoreItemFormModel.CarbonIntensityScoreItemFluentValidator();
        /// <summary>
        /// Toggled rather than set by every button that touches it, so each open or close flips the
        /// current state of the confirmation popover.
        /// </summary>
        bool isOpenPopover;
        /// <summary>
        /// True while OnClickGenerateCIS is running; it disables the "No" button so the popover
        /// cannot be dismissed during generation.
        /// </summary>
        bool isGenerating = false;

        /// <summary>
        /// Sequence numbers are fixed literals so the renderer can diff frames between renders. The
        /// product loop reuses the same numbers for each item, which Blazor allows inside a loop.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudDrawer>(0);
            builder.AddAttribute(1, "Class", "p-4");
            builder.AddAttribute(2, "Width", "650px");
            builder.AddAttribute(3, "Elevation", 1);
            builder.AddAttribute(4, "Style", "background: #FAFAFA;");
            builder.AddAttribute(5, "Anchor", Anchor.End);
            builder.AddAttribute(6, "Variant", DrawerVariant.Temporary);
            builder.AddAttribute(7, "Open", Open);
            // MudDrawer reports its new open state through this callback, and OnCloseDrawer copies
            // that value into Open and passes it on to the parent, so closing by clicking outside
            // also reaches the parent.
            builder.AddAttribute(8, "OpenChanged", EventCallback.Factory.Create<bool>(this, OnCloseDrawer));
            builder.AddAttribute(9, "ChildContent", (RenderFragment)(drawerContent =>
            {
                drawerContent.OpenComponent<MudText>(10);
                drawerContent.AddAttribute(11, "Typo", Typo.h5);
                drawerContent.AddAttribute(12, "Class", "mb-4 lg-4 mt-2");
                drawerContent.AddAttribute(13, "ChildContent", (RenderFragment)(titleContent =>
                {
                    titleContent.AddMarkupContent(14, "<b>Carbon Intensity Score</b>");
                }));
                drawerContent.CloseComponent();

                drawerContent.OpenComponent<MudForm>(16);
                drawerContent.AddAttribute(17, "Model", cisFormModel);
                // MudForm runs each field through the validator's ValidateValue, and the For
                // expressions on the inputs below tell MudBlazor which model property each input
                // binds to.
                drawerContent.AddAttribute(18, "Validation", cisFluentValidator.ValidateValue);
                drawerContent.AddAttribute(19, "ChildContent", (RenderFragment)(formContent =>
                {
                    formContent.OpenComponent<MudPaper>(20);
                    formContent.AddAttribute(21, "Class", "p-3");
                    formContent.AddAttribute(22, "Elevation", 0);
                    formContent.AddAttribute(23, "ChildContent", (RenderFragment)(paperContent =>
                    {
                        paperContent.OpenElement(24, "div");
                        paperContent.AddAttribute(25, "class", "mb-3");
                        paperContent.AddAttribute(26, "style", "margin: 8px");
                        paperContent.OpenComponent<MudText>(27);
                        paperContent.AddAttribute(28, "Typo", Typo.body1);
                        paperContent.AddAttribute(29, "Style", "min-width: 130px;");
                        paperContent.AddAttribute(30, "ChildContent", (RenderFragment)(labelContent =>
                        {
                            labelContent.AddContent(31, "Select Product");
                        }));
                        paperContent.CloseComponent();
                        paperContent.OpenElement(33, "div");
                        paperContent.AddAttribute(34, "style", "margin-left: 8px; width: 100%; display: flex; align-items: center;");
                        paperContent.OpenComponent<MudSelect<string>>(35);
                        paperContent.AddAttribute(36, "AnchorOrigin", Origin.BottomCenter);
                        paperContent.AddAttribute(37, "Value", cisFormModel.ProductName);
                        // Selecting a product does more than store the value: ProductChanged
                        // recomputes both totals, so the select is bound through ValueChanged
                        // instead of two-way binding.
                        paperContent.AddAttribute(38, "ValueChanged", EventCallback.Factory.Create<string>(this, ProductChanged));
                        paperContent.AddAttribute(39, "Placeholder", "Select Product");
                        paperContent.AddAttribute(40, "For", (Expression<Func<string>>)(() => cisFormModel.ProductName));
                        // Clearing the select sends a null or empty name to ProductChanged, which
                        // sets both totals to 0 and returns, so the total rows remain visible
                        // showing zero.
                        paperContent.AddAttribute(41, "Clearable", true);
                        paperContent.AddAttribute(42, "ChildContent", (RenderFragment)(selectContent =>
                        {
                            foreach (var product in products)
                            {
                                selectContent.OpenComponent<MudSelectItem<string>>(43);
                                selectContent.AddAttribute(44, "Value", product);
                                selectContent.AddAttribute(45, "ChildContent", (RenderFragment)(itemContent =>
                                {
                                    itemContent.AddContent(46, product);
                                }));
                                selectContent.CloseComponent();
                            }
                        }));
                        paperContent.CloseComponent();
                        paperContent.CloseElement();
                        paperContent.CloseElement();

                        // The rows are hidden only while the totals are null, which holds just
                        // after Prepare; once a product has been chosen, the totals are numbers,
                        // even when they are 0.
                        if (totalArea.HasValue)
                        {
                            paperContent.OpenElement(47, "div");
                            paperContent.AddAttribute(48, "class", "d-flex justify-space-between mt-5 mb-2");
                            paperContent.OpenComponent<MudText>(49);
                            paperContent.AddAttribute(50, "Typo", Typo.subtitle1);
                            paperContent.AddAttribute(51, "ChildContent", (RenderFragment)(areaLabel =>
                            {
                                areaLabel.AddContent(52, "Total Area");
                            }));
                            paperContent.CloseComponent();
                            paperContent.OpenComponent<MudText>(54);
                            paperContent.AddAttribute(55, "Typo", Typo.subtitle1);
                            paperContent.AddAttribute(56, "ChildContent", (RenderFragment)(areaValue =>
                            {
                                // The stored total is treated as acres: it is converted for the
                                // hectare figure and rounded for the acre figure. For example,
                                // 10.456 acres shows as 10.46 acres, with the hectare value taken
                                // from AcreToHectare.
                                areaValue.AddContent(57, $"{AreaUnitConverter.AcreToHectare(totalArea.Value)} hectares / {Math.Round(totalArea.Value, 2)} acres");
                            }));
                            paperContent.CloseComponent();
                            paperContent.CloseElement();
                        }

                        if (totalProduct.HasValue)
                        {
                            paperContent.OpenElement(58, "div");
                            paperContent.AddAttribute(59, "class", "d-flex justify-space-between mb-5");
                            paperContent.OpenComponent<MudText>(60);
                            paperContent.AddAttribute(61, "Typo", Typo.subtitle1);
                            paperContent.AddAttribute(62, "ChildContent", (RenderFragment)(productLabel =>
                            {
                                productLabel.AddContent(63, "Product Quantity");
                            }));
                            paperContent.CloseComponent();
                            paperContent.OpenComponent<MudText>(65);
                            paperContent.AddAttribute(66, "Typo", Typo.subtitle1);
                            paperContent.AddAttribute(67, "ChildContent", (RenderFragment)(productValue =>
                            {
                                // The value is the baseline quantity from GetTotalProduct, rounded
                                // to two places for display only; for example, 120.004 shows as
                                // 120 tonnes.
                                productValue.AddContent(68, $"{Math.Round(totalProduct.Value, 2)} tonnes");
                            }));
                            paperContent.CloseComponent();
                            paperContent.CloseElement();
                        }

                        paperContent.OpenElement(69, "div");
                        paperContent.AddAttribute(70, "class", "mb-3");
                        paperContent.AddAttribute(71, "style", "margin: 8px");
                        paperContent.OpenComponent<MudText>(72);
                        paperContent.AddAttribute(73, "Typo", Typo.body1);
                        paperContent.AddAttribute(74, "Style", "min-width: 130px;");
                        paperContent.AddAttribute(75, "ChildContent", (RenderFragment)(overrideLabel =>
                        {
                            overrideLabel.AddContent(76, "Override Product Quantity (Optional)");
                        }));
                        paperContent.CloseComponent();
                        paperContent.OpenElement(78, "div");
                        paperContent.AddAttribute(79, "style", "margin-left: 8px; width: 100%; display: flex; align-items: center;");
                        paperContent.OpenComponent<MudNumericField<double?>>(80);
                        paperContent.AddAttribute(81, "For", (Expression<Func<double?>>)(() => cisFormModel.ProductQuantity));
                        paperContent.AddAttribute(82, "HideSpinButtons", true);
                        paperContent.AddAttribute(83, "Clearable", true);
                        paperContent.AddAttribute(84, "Placeholder", "Enter Product Quantity");
                        paperContent.AddAttribute(85, "Variant", Variant.Text);
                        paperContent.AddAttribute(86, "Value", cisFormModel.ProductQuantity);
                        // The override is stored on the model and sent as ProductQuantity in the
                        // generate command. It does not change the computed total shown above.
                        paperContent.AddAttribute(87, "ValueChanged", EventCallback.Factory.Create<double?>(this, (double? value) =>
                        {
                            cisFormModel.ProductQuantity = value;
                        }));
                        paperContent.CloseComponent();
                        paperContent.CloseElement();
                        paperContent.CloseElement();

                        paperContent.OpenElement(89, "div");
                        paperContent.AddAttribute(90, "class", "d-flex flex-row ml-2 mt-5 w-40");
                        paperContent.OpenComponent<LoadingButton>(91);
                        paperContent.AddAttribute(92, "ButtonType", ButtonType.Button);
                        paperContent.AddAttribute(93, "Class", "mr-2");
                        paperContent.AddAttribute(94, "Variant", Variant.Filled);
                        paperContent.AddAttribute(95, "Color", Color.Success);
                        // The first button only opens the confirmation step. It awaits MudForm
                        // validation through the captured form reference and toggles the popover
                        // only when every field passes; an invalid form leaves the popover as it
                        // was.
                        paperContent.AddAttribute(96, "OnClickFunc", new Func<Task>(async () =>
                        {
                            await form.Validate();
                            if (form.IsValid)
                            {
                                isOpenPopover = !isOpenPopover;
                                StateHasChanged();
                            }
                        }));
                        paperContent.AddAttribute(97, "Text", "Generate CIS Certificate");
                        paperContent.AddAttribute(98, "LoadingText", "Generating...");
                        paperContent.CloseComponent();
                        paperContent.OpenComponent<MudPopover>(100);
                        paperContent.AddAttribute(101, "Fixed", true);
                        paperContent.AddAttribute(102, "Style", "width: 500px;");
                        paperContent.AddAttribute(103, "Open", isOpenPopover);
                        paperContent.AddAttribute(104, "AnchorOrigin", Origin.TopCenter);
                        paperContent.AddAttribute(105, "TransformOrigin", Origin.BottomCenter);
                        paperContent.AddAttribute(106, "Paper", false);
                        paperContent.AddAttribute(107, "ChildContent", (RenderFragment)(popoverContent =>
                        {
                            popoverContent.OpenComponent<MudPaper>(108);
                            popoverContent.AddAttribute(109, "Outlined", true);
                            popoverContent.AddAttribute(110, "Class", "px-4 py-8");
                            popoverContent.AddAttribute(111, "ChildContent", (RenderFragment)(confirmContent =>
                            {
                                confirmContent.OpenComponent<MudText>(112);
                                confirmContent.AddAttribute(113, "Style", "word-wrap: break-word;");
                                confirmContent.AddAttribute(114, "ChildContent", (RenderFragment)(questionContent =>
                                {
                                    questionContent.OpenElement(115, "b");
                                    questionContent.AddContent(116, "Are you sure you want to generate the CIS certificate for ");
                                    // The selected product name is added as plain content, so the
                                    // question shows whatever product is currently on the model.
                                    questionContent.AddContent(117, cisFormModel.ProductName);
                                    questionContent.AddContent(118, "?");
                                    questionContent.CloseElement();
                                }));
                                confirmContent.CloseComponent();
                                confirmContent.OpenElement(120, "div");
                                confirmContent.AddAttribute(121, "class", "d-flex flex-row justify-content-center mt-4");
                                confirmContent.AddAttribute(122, "style", "gap: 10px;");
                                confirmContent.OpenComponent<LoadingButton>(123);
                                confirmContent.AddAttribute(124, "ButtonType", ButtonType.Button);
                                confirmContent.AddAttribute(125, "LoadingText", "Generating...");
                                confirmContent.AddAttribute(126, "Text", "Yes");
                                // After generation finishes, whether it succeeded or not, the
                                // popover is toggled closed. The explicit StateHasChanged is
                                // needed because this is a plain Func rather than an
                                // EventCallback.
                                confirmContent.AddAttribute(127, "OnClickFunc", new Func<Task>(async () =>
                                {
                                    await OnClickGenerateCIS();
                                    isOpenPopover = !isOpenPopover;
                                    StateHasChanged();
                                }));
                                confirmContent.AddAttribute(128, "Variant", Variant.Filled);
                                confirmContent.AddAttribute(129, "Color", Color.Success);
                                confirmContent.CloseComponent();
                                confirmContent.OpenComponent<MudButton>(131);
                                // Disabled during generation so the confirmation cannot be
                                // dismissed while the request is still in progress.
                                confirmContent.AddAttribute(132, "Disabled", isGenerating);
                                // An EventCallback created with this component as the receiver
                                // triggers a re-render after it runs, so toggling the flag here is
                                // enough to close the popover.
                                confirmContent.AddAttribute(133, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, (MouseEventArgs _) =>
                                {
                                    isOpenPopover = !isOpenPopover;
                                }));
                                confirmContent.AddAttribute(134, "Variant", Variant.Filled);
                                confirmContent.AddAttribute(135, "Color", Color.Error);
                                confirmContent.AddAttribute(136, "ChildContent", (RenderFragment)(noContent =>
                                {
                                    noContent.AddContent(137, "No");
                                }));
                                confirmContent.CloseComponent();
                                confirmContent.CloseElement();
                            }));
                            popoverContent.CloseComponent();
                        }));
                        paperContent.CloseComponent();
                        paperContent.CloseElement();
                    }));
                    formContent.CloseComponent();
                }));
                // The capture sits inside the MudForm frame, before that component is closed, so
                // the captured reference is the form instance that the Generate button later
                // validates.
                drawerContent.AddComponentReferenceCapture(138, value => form = (MudForm)value);
                drawerContent.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Shows the busy state, validates the whole model again, then sends the generate command.
        /// A validation failure clears the busy flag and returns before any request is made. On
        /// success, the order is download, reload, then close, so the parent refreshes before the
        /// drawer is hidden.
        /// </summary>
        async Task OnClickGenerateCIS()
        {
            isGenerating = true;
            StateHasChanged();

            // This second check covers the whole model with FluentValidation, separately from the
            // per-field MudForm check that was done before the popover opened.
            var validatorResult = await cisFluentValidator.ValidateAsync(cisFormModel);

            if (!validatorResult.IsValid)
            {
                isGenerating = false;
                StateHasChanged();
                return;
            }

            // The flag is true only when the product name matches one of the CropSelect.CropType
            // contents other than "Rice" and "Potato". Those two names are excluded here even if
            // they are present in that list.
            var isCrop = CropSelect.CropType.Where(x => x.Content != "Rice" && x.Content != "Potato").Any(x => x.Content == cisFormModel.ProductName);

            // The command identifies the plan by project, project period and plan id taken from
            // the prepared plan. It also passes the app's base URI and the optional override
            // quantity, which is null when the user left it blank.
            var response = await Mediatr.Send(new GenerateCISRequestCommnad()
            {
                IsCrop = isCrop,
                ProjectId = pdrp.ProjectId,
                ProjectPeriodId = pdrp.ProjectPeriodId,
                PdrpId = pdrp.Id,
                ProductName = cisFormModel.ProductName,
                HostUrl = NavigationManager.BaseUri,
                ProductQuantity = cisFormModel.ProductQuantity
            });

            if (response.Data.IsSuccess)
            {
                // The file name is built from the product name, so for "Wheat" the download is
                // "Wheat_CIS_Certificate.pdf". The content comes from the response and is limited
                // by the 40 MB setting.
                await DownloadFileService.DownloadFile(cisFormModel.ProductName + "_CIS_Certificate.pdf", response.Data.Content, FileMaxSizes.MB40, "application/pdf");

                // Lets the owning page refresh its data before the drawer closes.
                await ReloadDataAsync.Invoke();

                // Passing false runs the same path as a user-initiated close: Open becomes false
                // and OpenChanged tells the parent.
                await OnCloseDrawer(false);
            }
            else
            {
                // On failure the drawer stays open with the current selection kept, so the user
                // can try again.
                Toaster.Add("Failed to generate CIS. Please try again later.", MudBlazor.Severity.Error);
            }

            // Reached after both success and service failure, so the busy state is always cleared
            // unless an exception escapes the awaits above.
            isGenerating = false;
            StateHasChanged();
        }

        /// <summary>
        /// Call this before showing the drawer. It swaps in the product list and plan, creates a
        /// fresh form model so any earlier selection and override are gone, and sets both totals to
        /// null so the area and quantity rows are hidden until a product is chosen.
        /// </summary>
        public void Prepare(List<string> products, ProjectDesignReviewPlan pdrp)
        {
            isLoading = true;
            StateHasChanged();
            this.products = products;
            this.cisFormModel = new CarbonIntensityScoreItemFormModel();
            this.pdrp = pdrp;
            totalArea = null;
            totalProduct = null;
            isLoading = false;
            StateHasChanged();
        }

        [Inject]
        NavigationManager NavigationManager { get; set; }
        [Inject]
        IBlazorDownloadFileService DownloadFileService { get; set; }
        [Inject]
        ISnackbar Toaster { get; set; }
        [Inject]
        IMediator Mediatr { get; set; }

        /// <summary>
        /// Stores the requested open state on this component and forwards it to the parent through
        /// OpenChanged, so the parent's bound value stays in sync with the drawer.
        /// </summary>
        private async Task OnCloseDrawer(bool close)
        {
            Open = close;
            await OpenChanged.InvokeAsync(Open);
        }

        /// <summary>
        /// Null means no product has been chosen since Prepare, and the display rows are hidden.
        /// ProductChanged resets both to 0 before summing, which the lifted nullable additions
        /// below depend on, because null plus a number stays null.
        /// </summary>
        double? totalArea;
        double? totalProduct;
        /// <summary>
        /// Stores the selection, zeroes both totals, then sums the area of each distinct field
        /// linked to the product's GHG entries. Field ids are de-duplicated first, so a field
        /// listed under several entries is counted once; for fields A and B with areas 10 and 5.5,
        /// totalArea becomes 15.5. GetTotalProduct runs afterwards because it reads the product
        /// name just stored.
        /// </summary>
        private void ProductChanged(string product)
        {
            cisFormModel.ProductName = product;
            totalArea = 0;
            totalProduct = 0;

            // For a cleared selection both totals stay at 0 and no plan data is read; the method
            // returns before the re-render call at its end.
            if (string.IsNullOrEmpty(product))
            {
                return;
            }
             

            switch (product)
            {
                case "Potato":
                    foreach (var fieldId in pdrp.ProjectGhgQuantification.Potato.Ghg.Distinct().SelectMany(x => x.Fields).Select(x => x.FieldId).Distinct())
                    {
                        // Each id is matched against the project's fields, and every field
                        // carrying that id adds its ComputedArea.
                        totalArea += pdrp.ProjectArea.Fields.Where(x => x.Id == fieldId).Sum(x => x.ComputedArea);
                    }
                    break;
                case "Rice":
                    foreach (var fieldId in pdrp.ProjectGhgQuantification.Rice.Ghg.Distinct().SelectMany(x => x.Fields).Select(x => x.FieldId).Distinct())
                    {
                        totalArea += pdrp.ProjectArea.Fields.Where(x => x.Id == fieldId).Sum(x => x.ComputedArea);
                    }
                    break;
                case "Beef":
                    foreach (var fieldId in pdrp.ProjectGhgQuantification.Beef.Ghg.Distinct().SelectMany(x => x.Fields).Select(x => x.FieldId).Distinct())
                    {
                        totalArea += pdrp.ProjectArea.Fields.Where(x => x.Id == fieldId).Sum(x => x.ComputedArea);
                    }
                    break;
                case "Milk":
                    foreach (var fieldId in pdrp.ProjectGhgQuantification.Dairy.Ghg.Distinct().SelectMany(x => x.Fields).Select(x => x.FieldId).Distinct())
                    {
                        totalArea += pdrp.ProjectArea.Fields.Where(x => x.Id == fieldId).Sum(x => x.ComputedArea);
                    }
                    break;
                default:
                    // Any name other than the four special products is matched against the crop
                    // type of each crop GHG entry, so only fields that carry that crop are
                    // counted.
                    foreach (var fieldId in pdrp.ProjectGhgQuantification.Crop.Ghg.Where(x => x.CropData.crop.type == product).Distinct().SelectMany(x => x.Fields).Select(x => x.FieldId).Distinct())
                    {
                        // Crop fields use a different area: the sum of their boundary areas minus
                        // the sum of their excluded areas. For boundaries of 12 and 3 with one
                        // exclusion of 2, the field adds 13.
                        totalArea += pdrp.ProjectArea.Fields.Where(x => x.Id == fieldId).Sum(x => x.Boundaries.Sum(b => b.Area) - x.Excluded.Sum(e => e.Area));
                    }
                    break;
            }

            // Runs after the area loop, while totalProduct is still 0, so the yearly branches in
            // GetTotalProduct start their sums from zero.
            GetTotalProduct();
             
            StateHasChanged();
        }

        /// <summary>
        /// Computes the baseline quantity for the product on the form model. When the plan's
        /// baseline uses an average, the average entries are summed as they are; otherwise the
        /// three yearly sums are added onto the current total and the result is divided by 3. For
        /// yearly sums of 120, 90 and 150, the total is 360 / 3 = 120.
        /// </summary>
        void GetTotalProduct()
        {
            switch (cisFormModel.ProductName)
            {
                case "Potato":
                    // In the average branch totalProduct is assigned directly, so the starting
                    // value does not matter there.
                    if (pdrp.BaselineGhgQuantification.Potato.UseAverage)
                    {
                        totalProduct = pdrp.BaselineGhgQuantification.Potato.AverageGhg.Sum(x => x.PotatoData.crop.product_finished.ConvertToLitresTonnes());
                    } 
                    else
                    {
                        // The yearly branches add onto the existing totalProduct, so they rely on
                        // ProductChanged having set it to 0. If it were still null, the result
                        // would stay null.
                        totalProduct = totalProduct + pdrp.BaselineGhgQuantification.Potato.Year1.Sum(x => x.PotatoData.crop.product_finished.ConvertToLitresTonnes());

                        totalProduct = totalProduct + pdrp.BaselineGhgQuantification.Potato.Year2.Sum(x => x.PotatoData.crop.product_finished.ConvertToLitresTonnes());

                        totalProduct = totalProduct + pdrp.BaselineGhgQuantification.Potato.Year3.Sum(x => x.PotatoData.crop.product_finished.ConvertToLitresTonnes());

                        // The division is always by 3, even when a year has no entries; an empty
                        // year adds 0 but still counts toward the three.
                        totalProduct = totalProduct / 3;
                    }
                    break;
                case "Rice":
                    if (pdrp.BaselineGhgQuantification.Rice.UseAverage)
                    {
                        totalProduct = pdrp.BaselineGhgQuantification.Rice.AverageGhg.Sum(x => x.RiceData.crop.product_finished.ConvertToLitresTonnes());
                    }
                    else
                    {
                        totalProduct = totalProduct + pdrp.BaselineGhgQuantification.Rice.Year1.Sum(x => x.RiceData.crop.product_finished.ConvertToLitresTonnes());

                        totalProduct = totalProduct + pdrp.BaselineGhgQuantification.Rice.Year2.Sum(x => x.RiceData.crop.product_finished.ConvertToLitresTonnes());

                        totalProduct = totalProduct + pdrp.BaselineGhgQuantification.Rice.Year3.Sum(x => x.RiceData.crop.product_finished.ConvertToLitresTonnes());
                        totalProduct = totalProduct / 3;
                    }
                    break;
                case "Beef":
                    if (pdrp.BaselineGhgQuantification.Beef.UseAverage)
                    {
                        // For beef, each herd section adds its sold weight minus its live weight
                        // after conversion. A section with 50 sold and 30 live, after conversion,
                        // adds 20.
                        totalProduct = pdrp.BaselineGhgQuantification.Beef.AverageGhg.Sum(x => x.BeefData.herd_sections.Sum(a => a.sold_weight.ConvertToLitresTonnes() - a.live_weight.ConvertToLitresTonnes()));
                    }
                    else
                    {
                        totalProduct = totalProduct + pdrp.BaselineGhgQuantification.Beef.Year1.Sum(x => x.BeefData.herd_sections.Sum(a => a.sold_weight.ConvertToLitresTonnes() - a.live_weight.ConvertToLitresTonnes()));

                        totalProduct = totalProduct + pdrp.BaselineGhgQuantification.Beef.Year2.Sum(x => x.BeefData.herd_sections.Sum(a => a.sold_weight.ConvertToLitresTonnes() - a.live_weight.ConvertToLitresTonnes()));

                        totalProduct = totalProduct + pdrp.BaselineGhgQuantification.Beef.Year3.Sum(x => x.BeefData.herd_sections.Sum(a => a.sold_weight.ConvertToLitresTonnes() - a.live_weight.ConvertToLitresTonnes()));
                        totalProduct = totalProduct / 3;
                    }
                    break;
                case "Milk":
                    if (pdrp.BaselineGhgQuantification.Dairy.UseAverage)
                    {
                        // Milk output is taken from the dry product figure of each dairy entry.
                        totalProduct = pdrp.BaselineGhgQuantification.Dairy.AverageGhg.Sum(x => x.DairyData.milk_production.product_dry.ConvertToLitresTonnes());
                    }
                    else
                    {
                        totalProduct = totalProduct + pdrp.BaselineGhgQuantification.Dairy.Year1.Sum(x => x.DairyData.milk_production.product_dry.ConvertToLitresTonnes());

                        totalProduct = totalProduct + pdrp.BaselineGhgQuantification.Dairy.Year2.Sum(x => x.DairyData.milk_production.product_dry.ConvertToLitresTonnes());

                        totalProduct = totalProduct + pdrp.BaselineGhgQuantification.Dairy.Year3.Sum(x => x.DairyData.milk_production.product_dry.ConvertToLitresTonnes());
                        
                        totalProduct = totalProduct / 3;
                    }
                    break;
                default:
                    if (pdrp.BaselineGhgQuantification.Crop.UseAverage)
                    {
                        // Crop entries are filtered by crop type against the selected name,
                        // matching the filter used for area in ProductChanged, so area and
                        // quantity describe the same crop.
                        totalProduct = pdrp.BaselineGhgQuantification.Crop.AverageGhg.Where(x => x.CropData.crop.type == cisFormModel.ProductName).Sum(x => x.CropData.crop.product_finished.ConvertToLitresTonnes());
                    }
                    else
                    {
                        totalProduct = totalProduct + pdrp.BaselineGhgQuantification.Crop.Year1.Where(x => x.CropData.crop.type == cisFormModel.ProductName).Sum(x => x.CropData.crop.product_finished.ConvertToLitresTonnes());

                        totalProduct = totalProduct + pdrp.BaselineGhgQuantification.Crop.Year2.Where(x => x.CropData.crop.type == cisFormModel.ProductName).Sum(x => x.CropData.crop.product_finished.ConvertToLitresTonnes());

                        totalProduct = totalProduct + pdrp.BaselineGhgQuantification.Crop.Year3.Where(x => x.CropData.crop.type == cisFormModel.ProductName).Sum(x => x.CropData.crop.product_finished.ConvertToLitresTonnes());

                        totalProduct = totalProduct / 3;
                    }
                    break;
            }
        }
    }
}

/*
 * Renders a right-anchored temporary drawer that shows one carbon intensity score and offers its
 * certificate for download. While the score is unvalidated, it also lets the logged-in auditor
 * validate it after a confirmation popover. A parent first hands over the score through Prepare
 * and opens the drawer through the two-way bound Open parameter, and closing flows back through
 * OnCloseDrawer. Both actions go through MediatR commands. The download fetches file bytes and
 * passes them to the browser download service, while validation marks the shared score object,
 * sends it for update and reports the outcome in a snackbar.
 */
using BlazorDownloadFile;

using Zaldetor.Model.Models.Projects.PDRP;
using Zaldetor.Model.Users;
using Zaldetor.Web.UI.Commons.Client.Commands;
using Zaldetor.Web.UI.Commons.Client.Shared.Misc;
using Zaldetor.Web.UI.Shared;
using Zaldetor.Web.UI.Shared.Responses;

using MediatR;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

using MudBlazor;

namespace Zaldetor.Web.UI.Commons.Client.Shared.CreditClaims.CIS;

/// <summary>
/// Builds its markup by hand in BuildRenderTree; the only mutable UI state is the score object and
/// the popover flag.
/// </summary>
public class CISViewDrawer : ComponentBase
{
    [Inject]
    private ISnackbar Toaster { get; set; }

    [Inject]
    private IMediator Mediatr { get; set; }

    [Inject]
    private IBlazorDownloadFileService DownloadFileService { get; set; }

    /// <summary>
    /// Supplied by an ancestor as a cascading value; its Id is recorded as the validator when
    /// validation runs.
    /// </summary>
    [CascadingParameter]
    public Zaldetor.Model.Users.Auditor UserProfile { get; set; }

    [Parameter]
    public bool Open { get; set; }

    [Parameter]
    public EventCallback<bool> OpenChanged { get; set; }

    /// <summary>
    /// Whether the validation confirmation popover is shown; the Validate, Yes and No handlers all
    /// flip it rather than setting a fixed value.
    /// </summary>
    private bool isOpenPopover = false;

    /// <summary>
    /// Each sequence number is a fixed literal so Blazor's diff can match frames between renders;
    /// the conditional validation block keeps its own numbers, 42 to 86, so adding or removing it
    /// after validation leaves the frames around it matched as before.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudDrawer>(0);
        builder.AddAttribute(1, "Style", "background: #FAFAFA;");
        builder.AddAttribute(2, "Width", "650px");
        builder.AddAttribute(3, "Elevation", (object)1);
        builder.AddAttribute(4, "Anchor", (object)Anchor.End);
        builder.AddAttribute(5, "Variant", (object)DrawerVariant.Temporary);
        builder.AddAttribute(6, "Open", (object)Open);
        // Whatever visibility change MudDrawer reports goes to OnCloseDrawer instead of staying
        // only inside MudDrawer, so the Open parameter and the parent stay in step.
        builder.AddAttribute(7, "OpenChanged", EventCallback.Factory.Create<bool>(this, OnCloseDrawer));
        builder.AddAttribute(8, "ChildContent", (RenderFragment)(drawerContent =>
        {
            drawerContent.OpenElement(9, "div");
            drawerContent.AddAttribute(10, "class", "pl-4 pr-4 pb-4");

            drawerContent.OpenComponent<MudText>(11);
            drawerContent.AddAttribute(12, "Typo", (object)Typo.h6);
            drawerContent.AddAttribute(13, "Class", "mb-8");
            drawerContent.AddAttribute(14, "ChildContent", (RenderFragment)(titleContent =>
            {
                titleContent.OpenElement(15, "b");
                titleContent.AddContent(16, "Carbon Intensity Score - ");
                // Read with a null-conditional, so a missing Product leaves only the fixed prefix
                // in the title.
                titleContent.AddContent(17, CarbonIntensityScore?.Product);
                titleContent.CloseElement();
            }));
            drawerContent.CloseComponent();

            drawerContent.OpenComponent<MudPaper>(18);
            drawerContent.AddAttribute(19, "Class", "pa-4 mb-5");
            drawerContent.AddAttribute(20, "Elevation", (object)0);
            drawerContent.AddAttribute(21, "ChildContent", (RenderFragment)(paperContent =>
            {
                paperContent.OpenElement(22, "div");
                paperContent.AddAttribute(23, "class", "d-flex flex-row ml-2 mb-8 w-100");
                paperContent.AddAttribute(24, "style", "gap: 40px;");
                paperContent.OpenComponent<MudText>(25);
                paperContent.AddAttribute(26, "Typo", (object)Typo.body1);
                paperContent.AddAttribute(27, "Style", "font-weight: 600; font-size: 20px; min-width: 130px;");
                paperContent.AddAttribute(28, "ChildContent", (RenderFragment)(headerContent =>
                {
                    headerContent.AddMarkupContent(29, "<b>Canola Carbon Intensity Score (CIS) Certificate</b>");
                }));
                paperContent.CloseComponent();
                paperContent.CloseElement();

                paperContent.OpenElement(30, "div");
                paperContent.AddAttribute(31, "class", "d-flex flex-row ml-2 mb-8 w-50 mt-5");
                paperContent.AddAttribute(32, "style", "gap: 40px;");
                paperContent.OpenComponent<LoadingButton>(33);
                paperContent.AddAttribute(34, "ZaldetorId", "download_cis_certificate_");
                paperContent.AddAttribute(35, "ButtonType", (object)ButtonType.Button);
                // The delegate reads CarbonIntensityScore when clicked, not when rendered, so it
                // downloads the certificate of whatever score Prepare last supplied.
                paperContent.AddAttribute(36, "OnClickFunc", new Func<Task>(DownloadCertificate));
                paperContent.AddAttribute(37, "Class", "mr-2");
                paperContent.AddAttribute(38, "Variant", (object)Variant.Filled);
                paperContent.AddAttribute(39, "Color", (object)Color.Success);
                paperContent.AddAttribute(40, "Text", "Download CIS Certificate");
                paperContent.AddAttribute(41, "LoadingText", "Downloading...");
                paperContent.CloseComponent();
                paperContent.CloseElement();

                // Read on every render, so once ValidateCIS succeeds and re-renders, the Validate
                // button and popover disappear; on failure the flag is reset to false and they
                // stay.
                if (!CarbonIntensityScore.Validated)
                {
                    paperContent.OpenElement(42, "div");
                    paperContent.AddAttribute(43, "class", "d-flex flex-row ml-2 mb-8 w-50 mt-5");
                    paperContent.AddAttribute(44, "style", "gap: 40px;");

                    paperContent.OpenComponent<LoadingButton>(45);
                    paperContent.AddAttribute(46, "ZaldetorId", "validate_cis_");
                    paperContent.AddAttribute(47, "ButtonType", (object)ButtonType.Button);
                    // Only opens or closes the confirmation popover; the update itself waits for
                    // the Yes button. StateHasChanged is needed because this plain delegate runs
                    // inside the child button, so this component would not re-render on its own.
                    paperContent.AddAttribute(48, "OnClickFunc", new Func<Task>(() =>
                    {
                        isOpenPopover = !isOpenPopover;
                        StateHasChanged();
                        return Task.CompletedTask;
                    }));
                    paperContent.AddAttribute(49, "Class", "mr-2");
                    paperContent.AddAttribute(50, "Variant", (object)Variant.Filled);
                    paperContent.AddAttribute(51, "Color", (object)Color.Success);
                    paperContent.AddAttribute(52, "Text", "Validate");
                    paperContent.AddAttribute(53, "LoadingText", "Validating...");
                    paperContent.CloseComponent();

                    paperContent.OpenComponent<MudPopover>(54);
                    paperContent.AddAttribute(55, "Fixed", true);
                    paperContent.AddAttribute(56, "Style", "width: 500px;");
                    paperContent.AddAttribute(57, "Open", (object)isOpenPopover);
                    paperContent.AddAttribute(58, "AnchorOrigin", (object)Origin.TopCenter);
                    paperContent.AddAttribute(59, "TransformOrigin", (object)Origin.BottomCenter);
                    paperContent.AddAttribute(60, "Paper", (object)false);
                    paperContent.AddAttribute(61, "ChildContent", (RenderFragment)(popoverContent =>
                    {
                        popoverContent.OpenComponent<MudPaper>(62);
                        popoverContent.AddAttribute(63, "Outlined", (object)true);
                        popoverContent.AddAttribute(64, "Class", "px-4 py-8");
                        popoverContent.AddAttribute(65, "ChildContent", (RenderFragment)(confirmContent =>
                        {
                            confirmContent.OpenComponent<MudText>(66);
                            confirmContent.AddAttribute(67, "Style", "word-wrap: break-word;");
                            confirmContent.AddAttribute(68, "ChildContent", (RenderFragment)(questionContent =>
                            {
                                questionContent.AddMarkupContent(69, "<b>Are you sure you want to validate this CIS certificate?</b>");
                            }));
                            confirmContent.CloseComponent();

                            confirmContent.OpenElement(70, "div");
                            confirmContent.AddAttribute(71, "class", "d-flex flex-row justify-content-center mt-4");
                            confirmContent.AddAttribute(72, "style", "gap: 10px;");

                            confirmContent.OpenComponent<LoadingButton>(73);
                            confirmContent.AddAttribute(74, "ButtonType", (object)ButtonType.Button);
                            confirmContent.AddAttribute(75, "LoadingText", "Validating...");
                            confirmContent.AddAttribute(76, "Text", "Yes");
                            // Awaits ValidateCIS before flipping the flag, so the popover stays up
                            // while the request runs and is toggled back whether the update
                            // succeeded or not.
                            confirmContent.AddAttribute(77, "OnClickFunc", new Func<Task>(async () =>
                            {
                                await ValidateCIS();
                                isOpenPopover = !isOpenPopover;
                                StateHasChanged();
                            }));
                            confirmContent.AddAttribute(78, "Variant", (object)Variant.Filled);
                            confirmContent.AddAttribute(79, "Color", (object)Color.Success);
                            confirmContent.CloseComponent();

                            confirmContent.OpenComponent<MudButton>(80);
                            // Created as an EventCallback with this component as receiver, so
                            // Blazor re-renders it after the flip and the popover closes without
                            // any update being sent.
                            confirmContent.AddAttribute(81, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, (MouseEventArgs _) =>
                            {
                                isOpenPopover = !isOpenPopover;
                            }));
                            confirmContent.AddAttribute(82, "Variant", (object)Variant.Filled);
                            confirmContent.AddAttribute(83, "Color", (object)Color.Error);
                            confirmContent.AddAttribute(84, "ChildContent", (RenderFragment)(noContent =>
                            {
                                noContent.AddContent(85, "No");
                            }));
                            confirmContent.CloseComponent();

                            confirmContent.CloseElement();
                        }));
                        popoverContent.CloseComponent();
                    }));
                    paperContent.CloseComponent();

                    paperContent.CloseElement();
                }
            }));
            drawerContent.CloseComponent();

            drawerContent.CloseElement();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Receives the drawer's new visibility, true or false, stores it in Open and forwards it to
    /// the parent's callback so a bound parent stays in step.
    /// </summary>
    protected async Task OnCloseDrawer(bool close)
    {
        Open = close;
        await OpenChanged.InvokeAsync(Open);
    }

    /// <summary>
    /// Asks the mediator for the bytes stored at the score's Certificate path. When the response
    /// reports success, it hands them to the browser download service as a PDF within the
    /// FileMaxSizes.MB40 limit.
    /// </summary>
    private async Task DownloadCertificate()
    {
        var payload = new GetFileContentRequestCommand() { Path = CarbonIntensityScore.Certificate };
        var data = await this.Mediatr.Send(payload);

        if (data.Data.IsSuccess)
        {
            // The file name is built from the product, so a Product of "CanolaA" yields
            // CIS_Certificate_CanolaA.pdf.
            await DownloadFileService.DownloadFile("CIS_Certificate_" + this.CarbonIntensityScore.Product + ".pdf", data.Data.Content, FileMaxSizes.MB40,
            "application/pdf");
        }
        else
        {
            // A failed fetch only shows an error snackbar; nothing is retried and the drawer stays
            // open.
            Toaster.Add("Failed to download file. Please try again later.", MudBlazor.Severity.Error);
        }
    }

    /// <summary>
    /// Updates the score optimistically: it marks the object validated and stamps the validator
    /// before sending, so the update command carries those values.
    /// </summary>
    private async Task ValidateCIS()
    {
        // This is the same object passed to Prepare, so whoever else holds it sees the change
        // immediately.
        var previousValidator = CarbonIntensityScore.Validator;
        CarbonIntensityScore.Validated = true;
        CarbonIntensityScore.Validator = UserProfile.Id;

        var payload = new UpdateCISRequestCommand() { CarbonIntensityScore = CarbonIntensityScore };
        var data = await this.Mediatr.Send(payload);

        if (data.Data.IsSuccess)
        {
            Toaster.Add("CIS successfully validated.", MudBlazor.Severity.Success);
        }
        else
        {
            // Rolling Validated back keeps the display in line with the failed update, so the
            // Validate button appears again on the next render.
            CarbonIntensityScore.Validated = false;
            CarbonIntensityScore.Validator = previousValidator;
            Toaster.Add("Failed to validate CIS. Please try again later.", MudBlazor.Severity.Error);
        }

        // Re-renders so the conditional validation block reflects the final Validated value.
        StateHasChanged();
    }

    /// <summary>
    /// Swaps in the score to display and re-renders. Because the object is kept by reference, later
    /// validation changes the caller's instance in place.
    /// </summary>
    public void Prepare(CarbonIntensityScore carbonIntensityScore)
    {
        CarbonIntensityScore = carbonIntensityScore;
        StateHasChanged();
    }

    /// <summary>
    /// Starts as an empty instance so a render before Prepare still has an object to read Validated
    /// from.
    /// </summary>
    public CarbonIntensityScore CarbonIntensityScore { get; set; } = new CarbonIntensityScore();
}

/*
 * Renders the auditor's side drawer for one AuditorCommunication by building the Blazor render
 * tree by hand, and carries out the actions offered in it. BuildRenderTree lays out the drawer.
 * RenderDetails chooses between a closed alert and the editable parts, and RenderActions,
 * RenderMessageForm and the popover helpers wire buttons to the async handlers. Those handlers
 * change the shared AuditorCommunication in place, send it through MediatR as an
 * EditAuditorCommunicationRequestCommand and report the outcome with a toast. Most of them then
 * close the drawer through OnCloseDrawer before raising OnChange or OpenQuery to the parent. The
 * popover flags are component state that the buttons toggle, and OnCloseDrawer resets two of them.
 */
using System.Linq.Expressions;
using Zaldetor.CosmosDB.Extensions;
using Zaldetor.Model.CreditClaims;
using Zaldetor.Model.CreditClaims.Communication;
using Zaldetor.Web.UI.Commons.Client.Commands;
using Zaldetor.Web.UI.Commons.Client.Input;
using Zaldetor.Web.UI.Commons.Client.Models.Communication;
using Zaldetor.Web.UI.Commons.Client.Shared.Misc;
using Zaldetor.Web.UI.Commons.Client.Shared.Misc.BackDrawer;
using Zaldetor.Web.UI.Shared.Responses;
using MediatR;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using Newtonsoft.Json;

namespace Zaldetor.Web.UI.Commons.Client.Shared.CreditClaims.Communication;

/// <summary>
/// Derives from AuditorCommunicationBase, which supplies the members used here but not declared:
/// the communication, formModel, the pending Files, the drawer Open state and callbacks, the draft
/// handlers, and the Mediatr and Toaster services. This class adds the markup and the close, send
/// and elevate handlers.
/// </summary>
public class CommunicationView : AuditorCommunicationBase
{

    /// <summary>
    /// When false, RenderDetails hides the action buttons and the message form, leaving the
    /// communication read-only. A closed communication shows neither, whatever this value is.
    /// </summary>
    [Parameter]
    public bool IsEditable { get; set; } = true;

    /// <summary>
    /// Whether the close-communication confirmation popover is shown. The CLOSE COMMUNICATION
    /// button and its answers toggle it, and OnCloseDrawer forces it to false.
    /// </summary>
    private bool isOpenPopover = false;

    /// <summary>
    /// Works like isOpenPopover, but for the popover that picks a query classification.
    /// </summary>
    private bool isOpenPopoverElevate = false;

    /// <summary>
    /// Raised by ElevateToQuery after the drawer closes, with the query-typed communication,
    /// only when the save succeeded.
    /// </summary>
    [Parameter]
    public EventCallback<AuditorCommunication> OpenQuery { get; set; }

    /// <summary>
    /// Each RenderFragment lambda gets its own frame list, so sequence numbers restart at zero
    /// inside it. They must stay constant per call site so that Blazor's diff can match frames
    /// between renders.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudDrawer>(0);
        builder.AddAttribute(1, "Style", "background: #FAFAFA;");
        builder.AddAttribute(2, "Width", "650px");
        builder.AddAttribute(3, "Elevation", 1);
        builder.AddAttribute(4, "Anchor", Anchor.End);
        builder.AddAttribute(5, "Variant", DrawerVariant.Temporary);
        builder.AddAttribute(6, "Open", Open);
        // MudDrawer reports its open state through OpenChanged. For example, it reports false when
        // the temporary drawer is dismissed by a click outside, so OnCloseDrawer receives that
        // value and resets the popovers.
        builder.AddAttribute(7, "OpenChanged", EventCallback.Factory.Create<bool>(this, OnCloseDrawer));
        builder.AddAttribute(8, "ChildContent", (RenderFragment)(drawer =>
        {
            drawer.OpenComponent<BackDrawerComponent>(0);
            drawer.AddAttribute(1, "Title", BackTitle);
            // The back and close actions in the header both pass false, so they close the drawer
            // the same way.
            drawer.AddAttribute(2, "OnBack", EventCallback.Factory.Create(this, () => OnCloseDrawer(false)));
            drawer.AddAttribute(3, "OnClose", EventCallback.Factory.Create(this, () => OnCloseDrawer(false)));
            drawer.CloseComponent();

            drawer.OpenElement(4, "div");
            drawer.AddAttribute(5, "class", "pl-4 pr-4 pb-4");

            drawer.OpenComponent<MudText>(6);
            drawer.AddAttribute(7, "Typo", Typo.h6);
            drawer.AddAttribute(8, "Class", "mb-8");
            drawer.AddAttribute(9, "ChildContent", (RenderFragment)(title =>
            {
                title.OpenElement(0, "b");
                title.AddContent(1, "Communication ");
                // The null-conditional lets the title render as just "Communication " when no
                // communication is set.
                title.AddContent(2, AuditorCommunication?.ReadableId);
                title.CloseElement();
            }));
            drawer.CloseComponent();

            drawer.OpenComponent<MudPaper>(10);
            drawer.AddAttribute(11, "Class", "pa-4 mb-5");
            drawer.AddAttribute(12, "Elevation", 0);
            // The method group is converted to a RenderFragment. RenderDetails runs again each
            // time the paper's content renders, so it always sees the current flags and status.
            drawer.AddAttribute(13, "ChildContent", (RenderFragment)RenderDetails);
            drawer.CloseComponent();

            // CommunicationMessages renders the message history from the same communication
            // instance that the handlers below change.
            drawer.OpenComponent<CommunicationMessages>(14);
            drawer.AddAttribute(15, "AuditorCommunication", AuditorCommunication);
            drawer.CloseComponent();

            drawer.CloseElement();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Builds the paper's content: a heading, three detail rows, then either a closed alert or the
    /// action buttons, then the message form. The rows dereference AuditorCommunication with '!',
    /// so this fragment must render only after a communication is assigned.
    /// </summary>
    private void RenderDetails(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "d-flex flex-row ml-2 mb-8 w-100");
        builder.AddAttribute(2, "style", "gap: 40px;");
        builder.OpenComponent<MudText>(3);
        builder.AddAttribute(4, "Typo", Typo.body1);
        builder.AddAttribute(5, "Style", "font-weight: 600; font-size: 20px; min-width: 130px;");
        builder.AddAttribute(6, "ChildContent", (RenderFragment)(text => text.AddMarkupContent(0, "<b>Communication</b>")));
        builder.CloseComponent();
        builder.CloseElement();

        // Each row gets its own sequence (7, 8, 9), and RenderDetailRow opens a region for it. The
        // row's internal numbers 0 to 9 therefore do not clash with this method's numbers.
        RenderDetailRow(builder, 7, "d-flex flex-row ml-2 mb-8 w-50 mt-5", "Id", AuditorCommunication!.ReadableId);
        RenderDetailRow(builder, 8, "d-flex flex-row ml-2 mb-8 w-75", "Started At", AuditorCommunication.CreatedAt.ToDateString());
        RenderDetailRow(builder, 9, "d-flex flex-row ml-2 mb-8 w-75", "Updated At", AuditorCommunication.UpdatedAt.ToDateString());

        // Status is compared as a plain string, and only the exact value "closed" counts as
        // closed.
        if (AuditorCommunication?.Status == "closed")
        {
            builder.OpenComponent<MudAlert>(10);
            builder.AddAttribute(11, "Class", "mud-alert-bg-color");
            builder.AddAttribute(12, "Severity", Severity.Error);
            builder.AddAttribute(13, "ChildContent", (RenderFragment)(alert =>
            {
                alert.OpenComponent<MudText>(0);
                alert.AddAttribute(1, "Class", "mb-1");
                alert.AddAttribute(2, "ChildContent", (RenderFragment)(text => text.AddContent(0, "This communication is already closed.")));
                alert.CloseComponent();
            }));
            builder.CloseComponent();
        }
        else if (IsEditable)
        {
            // The region keeps RenderActions' sequence numbers, which start at 0, separate from
            // the ones used in this method.
            builder.OpenRegion(20);
            RenderActions(builder);
            builder.CloseRegion();
        }

        if (IsEditable)
        {
            // The form appears only for an editable, non-closed communication. Once
            // CloseCommunication sets the status, the next render drops both the actions and the
            // form.
            if (AuditorCommunication?.Status != "closed" && AuditorCommunication != null)
            {
                builder.OpenComponent<EditForm>(30);
                builder.AddAttribute(31, "Model", formModel);
                // Create<EditContext> with a parameterless handler, so a form submit runs
                // OnSendMessage only after the DataAnnotations validation of formModel passes.
                builder.AddAttribute(32, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, OnSendMessage));
                // The EditContext argument is ignored, and the fragment is just RenderMessageForm.
                builder.AddAttribute(33, "ChildContent", (RenderFragment<EditContext>)(context => RenderMessageForm));
                builder.CloseComponent();
            }
        }
    }

    /// <summary>
    /// Renders one label/value pair inside its own region. The label is interpolated into markup
    /// inside &lt;b&gt;, so callers pass fixed text. The value is added as plain content, and a
    /// null value renders as nothing.
    /// </summary>
    private static void RenderDetailRow(RenderTreeBuilder builder, int sequence, string cssClass, string label, string? value)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", cssClass);
        builder.AddAttribute(2, "style", "gap: 40px;");
        builder.OpenComponent<MudText>(3);
        builder.AddAttribute(4, "Typo", Typo.body1);
        builder.AddAttribute(5, "Style", "font-weight: 600; font-size: 16px; min-width: 130px;");
        builder.AddAttribute(6, "ChildContent", (RenderFragment)(text => text.AddMarkupContent(0, $"<b>{label}</b>")));
        builder.CloseComponent();
        builder.OpenComponent<MudText>(7);
        builder.AddAttribute(8, "Typo", Typo.body1);
        builder.AddAttribute(9, "ChildContent", (RenderFragment)(text => text.AddContent(0, value)));
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseRegion();
    }

    /// <summary>
    /// Renders the elevate and close buttons with their confirmation popovers. Each popover sits
    /// inside its button's ChildContent so that it anchors to that button. Its visibility comes
    /// only from the flag value passed in at render time, so a toggle appears only after a
    /// re-render.
    /// </summary>
    private void RenderActions(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "d-flex flex-row ml-2 mb-2 w-100");
        builder.AddAttribute(2, "style", "gap: 25px;");

        // Only a communication whose Type is "communication" can be elevated. ElevateToQuery sets
        // Type to "query", which hides this button on later renders.
        if (AuditorCommunication?.Type == "communication")
        {
            builder.OpenComponent<MudButton>(3);
            builder.AddAttribute(4, "zaldetor-id", "elevate_to_query_btn");
            builder.AddAttribute(5, "ButtonType", ButtonType.Button);
            builder.AddAttribute(6, "Variant", Variant.Outlined);
            builder.AddAttribute(7, "Color", Color.Success);
            builder.AddAttribute(8, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
            {
                // The flag is toggled rather than set, so a second click on the button hides the
                // popover again.
                isOpenPopoverElevate = !isOpenPopoverElevate;
                StateHasChanged();
            }));
            builder.AddAttribute(9, "ChildContent", (RenderFragment)(content =>
            {
                content.AddMarkupContent(0, "ELEVATE TO QUERY");
                RenderConfirmPopover(content, 1, isOpenPopoverElevate,
                    "<b>Which classification of Query would you like to elevate to?</b>",
                    buttons =>
                    {
                        // Two classification choices, each built in its own region. For example,
                        // the CAR button at sequence 1 calls ElevateToQuery("CAR").
                        RenderElevateButton(buttons, 0, "CR");
                        RenderElevateButton(buttons, 1, "CAR");
                        buttons.OpenComponent<MudButton>(2);
                        // An EventCallback re-renders the component after its handler runs, so the
                        // Cancel button needs no StateHasChanged.
                        buttons.AddAttribute(3, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, _ => isOpenPopoverElevate = !isOpenPopoverElevate));
                        buttons.AddAttribute(4, "Variant", Variant.Filled);
                        buttons.AddAttribute(5, "Color", Color.Error);
                        buttons.AddAttribute(6, "ChildContent", (RenderFragment)(text => text.AddContent(0, "Cancel")));
                        buttons.CloseComponent();
                    });
            }));
            builder.CloseComponent();
        }

        builder.OpenComponent<MudButton>(10);
        builder.AddAttribute(11, "zaldetor-id", "close_communication_btn");
        builder.AddAttribute(12, "ButtonType", ButtonType.Button);
        builder.AddAttribute(13, "Variant", Variant.Filled);
        builder.AddAttribute(14, "Color", Color.Error);
        builder.AddAttribute(15, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
        {
            isOpenPopover = !isOpenPopover;
            StateHasChanged();
        }));
        builder.AddAttribute(16, "ChildContent", (RenderFragment)(content =>
        {
            content.AddMarkupContent(0, "CLOSE COMMUNICATION");
            RenderConfirmPopover(content, 1, isOpenPopover,
                "<b>Are you sure you want to close this communication?</b>",
                buttons =>
                {
                    buttons.OpenComponent<LoadingButton>(0);
                    // LoadingButton awaits OnClickFunc and shows LoadingText in the meantime. The
                    // popover flag is flipped only after CloseCommunication finishes, whatever its
                    // result, and the re-render then shows either the closed alert or the open
                    // actions.
                    buttons.AddAttribute(1, "OnClickFunc", new Func<Task>(async () =>
                    {
                        await CloseCommunication();
                        isOpenPopover = !isOpenPopover;
                        StateHasChanged();
                    }));
                    buttons.AddAttribute(2, "Variant", Variant.Filled);
                    buttons.AddAttribute(3, "Color", Color.Success);
                    buttons.AddAttribute(4, "Text", "Yes");
                    buttons.AddAttribute(5, "LoadingText", "CLOSING...");
                    buttons.CloseComponent();

                    buttons.OpenComponent<MudButton>(6);
                    buttons.AddAttribute(7, "zaldetor-id", "no_btn");
                    buttons.AddAttribute(8, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, _ => isOpenPopover = !isOpenPopover));
                    buttons.AddAttribute(9, "Variant", Variant.Filled);
                    buttons.AddAttribute(10, "Color", Color.Error);
                    buttons.AddAttribute(11, "ChildContent", (RenderFragment)(text => text.AddContent(0, "No")));
                    buttons.CloseComponent();
                });
        }));
        builder.CloseComponent();

        builder.CloseElement();
    }

    /// <summary>
    /// Builds one classification button inside a region at the given sequence. The classification
    /// string is captured in the closure, so each button passes its own value to ElevateToQuery and
    /// also shows it as its text.
    /// </summary>
    private void RenderElevateButton(RenderTreeBuilder builder, int sequence, string classification)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<LoadingButton>(0);
        builder.AddAttribute(1, "OnClickFunc", new Func<Task>(async () =>
        {
            await ElevateToQuery(classification);
            isOpenPopoverElevate = false;
            StateHasChanged();
        }));
        builder.AddAttribute(2, "Variant", Variant.Outlined);
        builder.AddAttribute(3, "Color", Color.Success);
        builder.AddAttribute(4, "Text", classification);
        builder.AddAttribute(5, "LoadingText", "Elevating...");
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Shared confirmation popover. The question is added as markup so that it can carry &lt;b&gt;,
    /// and the caller's buttons fragment goes in a centered row below it. Paper is false because
    /// the inner outlined MudPaper provides the surface and padding.
    /// </summary>
    private static void RenderConfirmPopover(RenderTreeBuilder builder, int sequence, bool open, string question, RenderFragment buttons)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudPopover>(0);
        builder.AddAttribute(1, "Open", open);
        builder.AddAttribute(2, "OverflowBehavior", OverflowBehavior.FlipAlways);
        builder.AddAttribute(3, "AnchorOrigin", Origin.TopLeft);
        builder.AddAttribute(4, "TransformOrigin", Origin.TopLeft);
        builder.AddAttribute(5, "Paper", false);
        builder.AddAttribute(6, "ChildContent", (RenderFragment)(popover =>
        {
            popover.OpenComponent<MudPaper>(0);
            popover.AddAttribute(1, "Outlined", true);
            popover.AddAttribute(2, "Class", "px-4 py-8");
            popover.AddAttribute(3, "ChildContent", (RenderFragment)(paper =>
            {
                paper.OpenComponent<MudText>(0);
                paper.AddAttribute(1, "ChildContent", (RenderFragment)(text => text.AddMarkupContent(0, question)));
                paper.CloseComponent();
                paper.OpenElement(2, "div");
                paper.AddAttribute(3, "class", "d-flex flex-row justify-content-center mt-4");
                paper.AddAttribute(4, "style", "gap: 10px;");
                paper.AddContent(5, buttons);
                paper.CloseElement();
            }));
            popover.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Builds the EditForm content: the validator, the message box, the file upload, an optional
    /// draft preview and the buttons. The hasDraft flag computed below decides which draft controls
    /// and which SEND path appear.
    /// </summary>
    private void RenderMessageForm(RenderTreeBuilder builder)
    {
        // Validates formModel against its data annotations when the form submits. The text field's
        // For expression ties its error display to formModel.Message.
        builder.OpenComponent<DataAnnotationsValidator>(0);
        builder.CloseComponent();

        builder.OpenElement(1, "div");
        builder.AddAttribute(2, "style", "margin: 8px");
        builder.OpenComponent<MudText>(3);
        builder.AddAttribute(4, "Typo", Typo.body1);
        builder.AddAttribute(5, "Style", "margin-top:16px; font-weight: 600; font-size: 16px; min-width: 130px;");
        builder.AddAttribute(6, "ChildContent", (RenderFragment)(text => text.AddMarkupContent(0, "<b>Message</b>")));
        builder.CloseComponent();
        builder.OpenElement(7, "div");
        builder.AddAttribute(8, "style", "width: 100%; display: inline-grid;");
        builder.OpenComponent<MudTextField<string>>(9);
        builder.AddAttribute(10, "Lines", 3);
        builder.AddAttribute(11, "Class", "textarea-text-color texarea-resize");
        builder.AddAttribute(12, "Label", "Message");
        builder.AddAttribute(13, "For", (Expression<Func<string>>)(() => formModel.Message));
        // Immediate pushes each keystroke into formModel.Message through ValueChanged. A button
        // click therefore reads the latest text even if the field never lost focus.
        builder.AddAttribute(14, "Immediate", true);
        builder.AddAttribute(15, "Value", formModel.Message);
        builder.AddAttribute(16, "ValueChanged", EventCallback.Factory.Create<string>(this, value => formModel.Message = value));
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(17, "div");
        builder.AddAttribute(18, "style", "margin: 8px");
        builder.OpenComponent<FileUpload>(19);
        builder.AddAttribute(20, "Required", true);
        builder.AddAttribute(21, "RequiredError", "For the files, please upload files that does not exceed 10MB.");
        builder.AddAttribute(22, "Text", "Upload attachments (PDF, ZIP, DOC, DOCX, CSV, XLS, XLSX, PNG)");
        builder.AddAttribute(23, "SubText", "not exceeding 10MB.");
        // Adding and removing files are reported to UploadFiles and FilesRemove, which keep the
        // pending attachment list that OnSendMessage later reads.
        builder.AddAttribute(24, "OnFilesRemoveChanged", EventCallback.Factory.Create<List<IBrowserFile>>(this, FilesRemove));
        builder.AddAttribute(25, "OnFilesChanged", EventCallback.Factory.Create<List<IBrowserFile>>(this, UploadFiles));
        // The component instance is captured into fileUpload so that code outside this fragment
        // can reach it.
        builder.AddComponentReferenceCapture(26, value => fileUpload = (FileUpload)value);
        builder.CloseComponent();
        builder.CloseElement();

        // A LastEdited of zero is read as having no saved draft. Because of the null-conditional,
        // a null communication also yields true (null != 0), but the form renders only when a
        // communication is set.
        bool hasDraft = AuditorCommunication?.AuditorDraft.LastEdited != 0;

        if (hasDraft)
        {
            // Shows the stored draft, and its CommunicationChanged callback is forwarded to
            // HandleCommunication.
            builder.OpenComponent<CommunicationDraftMessage>(27);
            builder.AddAttribute(28, "AuditorCommunication", AuditorCommunication);
            builder.AddAttribute(29, "CommunicationChanged", new Func<AuditorCommunication, Task>(async e => await HandleCommunication(e)));
            builder.AddAttribute(30, "ShowAdditional", false);
            builder.AddAttribute(31, "IsAuditor", true);
            builder.CloseComponent();
        }

        builder.OpenElement(32, "div");
        builder.AddAttribute(33, "class", "d-flex justify-space-between ml-2 mt-5 w-100");
        builder.OpenElement(34, "div");
        builder.AddAttribute(35, "class", "d-flex flex-row");
        builder.AddAttribute(36, "style", "gap: 12px;");

        if (hasDraft)
        {
            builder.OpenComponent<LoadingButton>(37);
            builder.AddAttribute(38, "ButtonType", ButtonType.Button);
            // When a draft exists, SEND goes through OnSubmitCommunication instead of
            // OnSendMessage.
            builder.AddAttribute(39, "OnClickFunc", new Func<Task>(async () => await OnSubmitCommunication(false, true, true)));
            builder.AddAttribute(40, "Class", "mr-2");
            builder.AddAttribute(41, "Variant", Variant.Filled);
            builder.AddAttribute(42, "Color", Color.Success);
            builder.AddAttribute(43, "Text", "SEND");
            builder.AddAttribute(44, "LoadingText", "SENDING");
            builder.CloseComponent();

            builder.OpenComponent<MudButton>(45);
            builder.AddAttribute(46, "zaldetor-id", "cancel_btn");
            builder.AddAttribute(47, "ButtonType", ButtonType.Button);
            builder.AddAttribute(48, "Variant", Variant.Filled);
            builder.AddAttribute(49, "Color", Color.Error);
            // Toggles the draft-cancel popover flag. OnCloseDrawer does not reset this flag,
            // unlike the other two.
            builder.AddAttribute(50, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
            {
                isOpenPopoverDelete = !isOpenPopoverDelete;
                StateHasChanged();
            }));
            builder.AddAttribute(51, "ChildContent", (RenderFragment)(content =>
            {
                content.AddMarkupContent(0, "CANCEL");
                RenderConfirmPopover(content, 1, isOpenPopoverDelete,
                    "<b>Are you sure you want to cancel this draft communication?</b>",
                    buttons =>
                    {
                        buttons.OpenComponent<LoadingButton>(0);
                        buttons.AddAttribute(1, "ZaldetorId", "draft_");
                        buttons.AddAttribute(2, "OnClickFunc", new Func<Task>(async () =>
                        {
                            // The steps run in order. The draft is cancelled first, then the
                            // popover flag is flipped back and the component re-rendered, and only
                            // then is the drawer closed through OnCloseDrawerDraft.
                            await CancelCommunication(true);
                            isOpenPopoverDelete = !isOpenPopoverDelete;
                            StateHasChanged();
                            await OnCloseDrawerDraft(false);
                        }));
                        buttons.AddAttribute(3, "Variant", Variant.Filled);
                        buttons.AddAttribute(4, "Color", Color.Success);
                        buttons.AddAttribute(5, "Text", "Yes");
                        buttons.AddAttribute(6, "LoadingText", "canceling...");
                        buttons.CloseComponent();

                        buttons.OpenComponent<MudButton>(7);
                        buttons.AddAttribute(8, "zaldetor-id", "draft_no_btn");
                        buttons.AddAttribute(9, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, _ => isOpenPopoverDelete = !isOpenPopoverDelete));
                        buttons.AddAttribute(10, "Variant", Variant.Filled);
                        buttons.AddAttribute(11, "Color", Color.Error);
                        buttons.AddAttribute(12, "ChildContent", (RenderFragment)(text => text.AddContent(0, "No")));
                        buttons.CloseComponent();
                    });
            }));
            builder.CloseComponent();
        }
        else
        {
            // Without a draft, SEND is a plain button that calls OnSendMessage directly instead of
            // submitting the EditForm.
            builder.OpenComponent<LoadingButton>(52);
            builder.AddAttribute(53, "ZaldetorId", "draft_");
            builder.AddAttribute(54, "ButtonType", ButtonType.Button);
            builder.AddAttribute(55, "OnClickFunc", new Func<Task>(OnSendMessage));
            builder.AddAttribute(56, "Class", "mr-2");
            builder.AddAttribute(57, "Variant", Variant.Filled);
            builder.AddAttribute(58, "Color", Color.Success);
            builder.AddAttribute(59, "Text", "SEND");
            builder.AddAttribute(60, "LoadingText", "SENDING");
            builder.CloseComponent();
        }

        builder.CloseElement();

        // The second column holds the draft button. SAVE AS DRAFT is offered when no draft exists,
        // and UPDATE DRAFT once one does.
        if (!hasDraft)
        {
            builder.OpenComponent<LoadingButton>(61);
            builder.AddAttribute(62, "ButtonType", ButtonType.Button);
            // The EventCallback<string> wraps a parameterless lambda, so any string that
            // LoadingButton passes is ignored and SaveAsDraft(true) runs.
            builder.AddAttribute(63, "OnClick", EventCallback.Factory.Create<string>(this, async () => await SaveAsDraft(true)));
            builder.AddAttribute(64, "Class", "mr-2");
            builder.AddAttribute(65, "Variant", Variant.Outlined);
            builder.AddAttribute(66, "Color", Color.Success);
            builder.AddAttribute(67, "Text", "SAVE AS DRAFT");
            builder.AddAttribute(68, "LoadingText", "SAVING");
            builder.CloseComponent();
        }
        else
        {
            builder.OpenComponent<LoadingButton>(69);
            builder.AddAttribute(70, "ButtonType", ButtonType.Button);
            // Same pattern as SAVE AS DRAFT, calling UpdateDraft(true) instead.
            builder.AddAttribute(71, "OnClick", EventCallback.Factory.Create<string>(this, async () => await UpdateDraft(true)));
            builder.AddAttribute(72, "Class", "mr-2");
            builder.AddAttribute(73, "Variant", Variant.Outlined);
            builder.AddAttribute(74, "Color", Color.Success);
            builder.AddAttribute(75, "Text", "UPDATE DRAFT");
            builder.AddAttribute(76, "LoadingText", "UPDATING");
            builder.CloseComponent();
        }

        builder.CloseElement();
    }
    
    /// <summary>
    /// Sets the drawer state and tells the parent. It is called with false from the header and the
    /// handlers, or with MudDrawer's own value. The close and elevate popovers are forced shut so
    /// they are not still showing the next time the drawer opens.
    /// </summary>
    private async Task OnCloseDrawer(bool close)
    {
        if (isOpenPopover)
        {
            isOpenPopover = false;
        }
        
        if (isOpenPopoverElevate)
        {
            isOpenPopoverElevate = false;
        }
        
        // Open is updated locally first and then sent through OpenChanged, so a parent bound to
        // the drawer state stays in step.
        Open = close;
        await OpenChanged.InvokeAsync(Open);
    }
    
    /// <summary>
    /// Marks the communication closed, clears both waiting flags and saves the whole object. The
    /// shared instance is changed before the request, so on failure Status is put back to "open",
    /// the waiting flags are restored and an error toast is shown.
    /// </summary>
    private async Task CloseCommunication()
    {
        var previousWaitingForAuditor = AuditorCommunication!.WaitingForAuditor;
        var previousWaitingForProgramManager = AuditorCommunication.WaitingForProgramManager;
        AuditorCommunication!.Status = "closed";
        AuditorCommunication.WaitingForAuditor = false;
        AuditorCommunication.WaitingForProgramManager = false;
        
        // Data is dereferenced with '!', so this relies on the request always returning a response
        // whose Data is set.
        var response = await Mediatr!.Send(new EditAuditorCommunicationRequestCommand { Communication = this.AuditorCommunication });

        if (!response.Data!.IsSuccess)
        {
            AuditorCommunication.Status = "open";
            AuditorCommunication.WaitingForAuditor = previousWaitingForAuditor;
            AuditorCommunication.WaitingForProgramManager = previousWaitingForProgramManager;
            Toaster!.Add("Failed to edit auditor communication status. Please, try again later.", Severity.Error);
        }
        else
        {
            Toaster!.Add("Your changes were submitted.", Severity.Success);
        }
    }
    
    /// <summary>
    /// Sends formModel.Message as a new auditor message. Attachments are saved first, one request
    /// per file. Each path is built from the project id, the period id, the form id, a new message
    /// id and the file name, and the returned URIs become the message's Attachements. Then the
    /// message is appended, the communication saved, the drawer closed and OnChange raised.
    /// </summary>
    private async Task OnSendMessage()
    {
        var snapshots = new List<Web.UI.Shared.Model.BlobVersioned>();
        // An empty or null message skips saving altogether. The pending files are still cleared,
        // the drawer still closes and OnChange still fires.
        if (!string.IsNullOrEmpty(formModel.Message))
        {
            // One id is generated up front and used both in every attachment path and as
            // Message.Id, so the stored files and the message share it.
            string messageId = Guid.NewGuid().ToString();
            List<string> files = new List<string>();
            if (Files != null && Files.Count > 0)
            {
                try
                {
                    // Checked before the loop, so no file is saved when the project id needed for
                    // the path is empty. The thrown exception reaches the catch below, which
                    // handles it like an upload failure.
                    if (string.IsNullOrEmpty(CreditClaim.Project.Id))
                    {
                        throw new Exception("CreditClaim.Project.Id is null");
                    }
                    
                    foreach (var file in Files)
                    {
                        string path = FilePathConstructor
                            .GetAuditorCommunicationPath(
                                CreditClaim.Project.Id,
                                CreditClaim.ProjectPeriodId, 
                                formModel.Id!,
                                messageId, 
                                file.FileName,
                                false);
                        
                        var saveResponse = await Mediatr!.Send(new SaveWithSnapshotFileStreamDtoRequestCommand{FileDto = file, Path = path });

                        if (!saveResponse.Data!.IsSuccess)
                        {
                            // Turning a failed save into an exception stops the loop at the first
                            // failing file and sends it to the same catch.
                            throw new Exception(saveResponse.Data!.Message);
                        }
                        
                        files.Add(saveResponse.Data!.File.Uri);
                        snapshots.Add(saveResponse.Data!.File);
                    }
                }
                catch (Exception ex)
                {
                    // On an attachment failure, the pending list is kept, the error is logged
                    // to the console and a toast is shown. The method then returns with the drawer
                    // still open and no message appended.
                    Console.WriteLine(ex.Message);
                    
                    Toaster!.Add("Failed to save the attach file.", Severity.Error);
                    
                    return;
                }
            }

            // After the auditor writes, the turn passes to the program manager.
            var previousWaitingForAuditor = AuditorCommunication!.WaitingForAuditor;
            var previousWaitingForProgramManager = AuditorCommunication.WaitingForProgramManager;
            AuditorCommunication!.WaitingForAuditor = false;
            AuditorCommunication.WaitingForProgramManager = true;
            
            // FromId falls back to an empty string only when the auditor id is null. ToId, taken
            // from the claim's project program manager, also falls back when that id is empty.
            var sentMessage = new Message
            {
                Id = messageId,
                FromId = AuditorCommunication!.Auditor!.Id ?? string.Empty,
                SentAt = DateTime.Now.ToUnixTimestamp(),
                ToId = !string.IsNullOrEmpty(CreditClaim.Project.ProgramManager!.Id) ? CreditClaim.Project.ProgramManager.Id : string.Empty,
                Text = formModel.Message!,
                Attachements = files
            };
            AuditorCommunication.Messages.Add(sentMessage);

            // The whole communication, including the message just appended, is saved in a single
            // edit request.
            var response = await Mediatr!.Send(new EditAuditorCommunicationRequestCommand { Communication = this.AuditorCommunication });

            if (!response.Data!.IsSuccess)
            {
                AuditorCommunication.Messages.Remove(sentMessage);
                AuditorCommunication.WaitingForAuditor = previousWaitingForAuditor;
                AuditorCommunication.WaitingForProgramManager = previousWaitingForProgramManager;
                Toaster!.Add("Failed to send message. Please, try again later.", Severity.Error);
            }
            else
            {
                Toaster!.Add("Your message were send.", Severity.Success);
            }
        }
        
        // Runs on every path through the method except the attachment failure, which has already
        // returned.
        Files = new List<Web.UI.Shared.Model.FileStreamDto>();
        
        await OnCloseDrawer(false);
        
        // OnChange is raised after the drawer closes, with the changed instance, whether or not
        // the save succeeded.
        await OnChange.InvokeAsync(AuditorCommunication);
    }

    /// <summary>
    /// Sets the classification, turns the communication into a query, appends a message recording
    /// the change and saves the whole object. For "CR", the text is "Communication elevated to
    /// Query with Classification CR". Whatever the result, the drawer is closed, and OpenQuery is
    /// then raised with the communication only when the save succeeded.
    /// </summary>
    private async Task ElevateToQuery(string classification)
    {
        var previousClassification = AuditorCommunication!.Classification;
        var previousType = AuditorCommunication.Type;
        AuditorCommunication!.Classification = classification;
        AuditorCommunication.Type = "query";
        
        // The elevation message has no attachments. FromId and ToId come from the communication's
        // own Auditor and ProgramManager, with an empty string when the id is null or empty.
        var elevationMessage =
            new Message
            {
                SentAt = DateTime.Now.ToUnixTimestamp(),
                FromId = !string.IsNullOrEmpty(AuditorCommunication.Auditor!.Id) ? AuditorCommunication.Auditor.Id : string.Empty,
                ToId = !string.IsNullOrEmpty(AuditorCommunication.ProgramManager!.Id) ? AuditorCommunication.ProgramManager.Id : string.Empty,
                Attachements = new List<string>(),
                Id = Guid.NewGuid().ToString(),
                Text = $"Communication elevated to Query with Classification {classification}"
            };
        AuditorCommunication.Messages.Add(elevationMessage);
        
        var response = await Mediatr!.Send(new EditAuditorCommunicationRequestCommand { Communication = this.AuditorCommunication });

        if (!response.Data!.IsSuccess)
        {
            AuditorCommunication.Status = "open";
            AuditorCommunication.Classification = previousClassification;
            AuditorCommunication.Type = previousType;
            AuditorCommunication.Messages.Remove(elevationMessage);
            Toaster!.Add("Failed to elevate auditor communication. Please, try again later.", Severity.Error);
        }
        else
        {
            Toaster!.Add("Your changes were submitted.", Severity.Success);
        }
        await OnCloseDrawer(false);
        if (response.Data!.IsSuccess)
        {
            await OpenQuery.InvokeAsync(AuditorCommunication);
        }
    }
}

/*
 * Renders a temporary right-side drawer for one auditor query using a hand-written
 * BuildRenderTree. The drawer has a back/close header, a details card, an optional message form
 * and the message history. Most state and actions come from the AuditorCommunicationBase base
 * class: Open, OpenChanged, formModel, isOpenSend, isOpenPopoverDelete, fileUpload, and the
 * submit, draft and file handlers. This class adds the close-query flow and the IsEditable switch.
 * AuditorCommunication.Status of "closed" swaps the close button for an alert and removes the
 * form. AuditorDraft.LastEdited chooses between the new-message buttons (when it is 0) and the
 * draft buttons (any other value). CloseQuery sets the status locally, sends the whole
 * communication through MediatR, and reverts the status when the response reports failure.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Zaldetor.CosmosDB.Extensions;
using Zaldetor.Model.CreditClaims.Communication;
using Zaldetor.Web.UI.Commons.Client.Commands;
using Zaldetor.Web.UI.Commons.Client.Input;
using Zaldetor.Web.UI.Commons.Client.Models.Communication;
using Zaldetor.Web.UI.Commons.Client.Shared.Misc;
using Zaldetor.Web.UI.Commons.Client.Shared.Misc.BackDrawer;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace Zaldetor.Web.UI.Commons.Client.Shared.CreditClaims.Communication
{
    /// <summary>
    /// Builds its markup only in code, so every layout change goes through BuildRenderTree.
    /// Everything not declared here, such as Open, formModel, Mediatr and Toaster, is inherited
    /// from AuditorCommunicationBase.
    /// </summary>
    public class QueryView : AuditorCommunicationBase
    {
        /// <summary>
        /// Drives the "close this query" confirmation popover. It is flipped by the CLOSE QUERY
        /// button, by the No button and after Yes completes. OnCloseDrawer forces it back to false,
        /// so a reopened drawer never shows a stale confirmation.
        /// </summary>
        private bool isOpenPopover = false;

        /// <summary>
        /// Defaults to true. When false, the CLOSE QUERY button and the whole send/draft form are
        /// omitted. The header, the details card, the closed alert and the message history are
        /// still rendered.
        /// </summary>
        [Parameter]
        public bool IsEditable { get; set; } = true;

        /// <summary>
        /// The integer passed to each Open/Add call is a Blazor sequence number that the renderer
        /// uses to diff one render against the next. Each number must stay tied to its source
        /// position and stay constant between renders, and numbers should increase through the
        /// method. Branches that render different content, such as the alert (96) and the button
        /// (104), use distinct numbers so the diff can tell them apart. When inserting new calls,
        /// give them new unused numbers rather than renumbering existing ones.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudDrawer>(0);
            builder.AddAttribute(1, "Style", "background: #FAFAFA;");
            builder.AddAttribute(2, "Width", "650px");
            builder.AddAttribute(3, "Elevation", 1);
            builder.AddAttribute(4, "Anchor", Anchor.End);
            builder.AddAttribute(5, "Variant", DrawerVariant.Temporary);
            // Open is passed in on every render, so the drawer's visibility always follows the
            // inherited Open value, not any state held inside MudDrawer.
            builder.AddAttribute(6, "Open", Open);
            // MudDrawer raises OpenChanged itself, for example with false when the temporary
            // overlay is dismissed. That value goes straight to OnCloseDrawer, which stores it in
            // Open and forwards it to the parent.
            builder.AddAttribute(7, "OpenChanged", EventCallback.Factory.Create<bool>(this, e => OnCloseDrawer(e)));
            // This fragment is re-evaluated on each render. AuditorCommunication, IsEditable and
            // the popover flags are therefore read at render time, and a StateHasChanged is enough
            // to reflect their new values.
            builder.AddAttribute(8, "ChildContent", new RenderFragment(drawer =>
            {
                drawer.OpenComponent<BackDrawerComponent>(9);
                drawer.AddAttribute(10, "Title", BackTitle);
                // Back and close in the header are both wired to OnCloseDrawer(false), so either
                // one hides the drawer and tells the parent the drawer is now closed.
                drawer.AddAttribute(11, "OnBack", EventCallback.Factory.Create(this, () => OnCloseDrawer(false)));
                drawer.AddAttribute(12, "OnClose", EventCallback.Factory.Create(this, () => OnCloseDrawer(false)));
                drawer.CloseComponent();

                drawer.OpenElement(14, "div");
                drawer.AddAttribute(15, "class", "pl-4 pr-4 pb-4");

                drawer.OpenComponent<MudText>(16);
                drawer.AddAttribute(17, "Typo", Typo.h6);
                drawer.AddAttribute(18, "Class", "mb-8");
                drawer.AddAttribute(19, "ChildContent", new RenderFragment(title =>
                {
                    title.OpenElement(20, "b");
                    title.AddContent(21, "Query ");
                    // The null-conditional here means a null AuditorCommunication renders the
                    // heading as just "Query " with no id.
                    title.AddContent(22, AuditorCommunication?.ReadableId);
                    title.CloseElement();
                }));
                drawer.CloseComponent();

                drawer.OpenComponent<MudPaper>(24);
                drawer.AddAttribute(25, "Class", "pa-4 mb-5");
                drawer.AddAttribute(26, "Elevation", 0);
                drawer.AddAttribute(27, "ChildContent", new RenderFragment(details =>
                {
                    details.OpenElement(28, "div");
                    details.AddAttribute(29, "class", "d-flex flex-row ml-2 mb-8 w-100");
                    details.AddAttribute(30, "style", "gap: 40px;");
                    details.OpenComponent<MudText>(31);
                    details.AddAttribute(32, "Typo", Typo.body1);
                    details.AddAttribute(33, "Style", "font-weight: 600; font-size: 20px; min-width: 130px;");
                    // Fixed labels go through AddMarkupContent, so their tags are emitted as HTML.
                    // The data values below use AddContent, which writes them as encoded text, so
                    // tags inside an id or classification appear literally.
                    details.AddAttribute(34, "ChildContent", new RenderFragment(text => text.AddMarkupContent(35, "<b>Query</b>")));
                    details.CloseComponent();
                    details.CloseElement();

                    details.OpenElement(37, "div");
                    details.AddAttribute(38, "class", "d-flex flex-row ml-2 mb-8 w-50 mt-5");
                    details.AddAttribute(39, "style", "gap: 40px;");
                    details.OpenComponent<MudText>(40);
                    details.AddAttribute(41, "Typo", Typo.body1);
                    details.AddAttribute(42, "Style", "font-weight: 600; font-size: 16px; min-width: 130px;");
                    details.AddAttribute(43, "ChildContent", new RenderFragment(text => text.AddMarkupContent(44, "<b>Id</b>")));
                    details.CloseComponent();
                    details.OpenComponent<MudText>(46);
                    details.AddAttribute(47, "Typo", Typo.body1);
                    details.AddAttribute(48, "ChildContent", new RenderFragment(text => text.AddContent(49, AuditorCommunication.ReadableId)));
                    details.CloseComponent();
                    details.CloseElement();

                    details.OpenElement(51, "div");
                    details.AddAttribute(52, "class", "d-flex flex-row ml-2 mb-8 w-75");
                    details.AddAttribute(53, "style", "gap: 40px;");
                    details.OpenComponent<MudText>(54);
                    details.AddAttribute(55, "Typo", Typo.body1);
                    details.AddAttribute(56, "Style", "font-weight: 600; font-size: 16px; min-width: 130px;");
                    details.AddAttribute(57, "ChildContent", new RenderFragment(text => text.AddMarkupContent(58, "<b>Classification</b>")));
                    details.CloseComponent();
                    details.OpenComponent<MudText>(60);
                    details.AddAttribute(61, "Typo", Typo.body1);
                    details.AddAttribute(62, "ChildContent", new RenderFragment(text => text.AddContent(63, AuditorCommunication.Classification)));
                    details.CloseComponent();
                    details.CloseElement();

                    details.OpenElement(65, "div");
                    details.AddAttribute(66, "class", "d-flex flex-row ml-2 mb-8 w-75");
                    details.AddAttribute(67, "style", "gap: 40px;");
                    details.OpenComponent<MudText>(68);
                    details.AddAttribute(69, "Typo", Typo.body1);
                    details.AddAttribute(70, "Style", "font-weight: 600; font-size: 16px; min-width: 130px;");
                    details.AddAttribute(71, "ChildContent", new RenderFragment(text => text.AddMarkupContent(72, "<b>Started At</b>")));
                    details.CloseComponent();
                    details.OpenComponent<MudText>(74);
                    details.AddAttribute(75, "Typo", Typo.body1);
                    // CreatedAt and UpdatedAt are both rendered through the ToDateString
                    // extension. The two date rows therefore always share one format.
                    details.AddAttribute(76, "ChildContent", new RenderFragment(text => text.AddContent(77, AuditorCommunication.CreatedAt.ToDateString())));
                    details.CloseComponent();
                    details.CloseElement();

                    details.OpenElement(79, "div");
                    details.AddAttribute(80, "class", "d-flex flex-row ml-2 mb-8 w-75");
                    details.AddAttribute(81, "style", "gap: 40px;");
                    details.OpenComponent<MudText>(82);
                    details.AddAttribute(83, "Typo", Typo.body1);
                    details.AddAttribute(84, "Style", "font-weight: 600; font-size: 16px; min-width: 130px;");
                    details.AddAttribute(85, "ChildContent", new RenderFragment(text => text.AddMarkupContent(86, "<b>Updated At</b>")));
                    details.CloseComponent();
                    details.OpenComponent<MudText>(88);
                    details.AddAttribute(89, "Typo", Typo.body1);
                    details.AddAttribute(90, "ChildContent", new RenderFragment(text => text.AddContent(91, AuditorCommunication.UpdatedAt.ToDateString())));
                    details.CloseComponent();
                    details.CloseElement();

                    details.OpenElement(93, "div");
                    details.AddAttribute(94, "class", "d-flex flex-row ml-2 mb-2 w-100");
                    details.AddAttribute(95, "style", "gap: 25px;");
                    // The status check comes before IsEditable. For example, a query with Status
                    // "closed" shows the error alert even when IsEditable is true. An open query
                    // with IsEditable false leaves this row empty.
                    if (AuditorCommunication?.Status == "closed")
                    {
                        details.OpenComponent<MudAlert>(96);
                        details.AddAttribute(97, "Class", "mud-alert-bg-color");
                        details.AddAttribute(98, "Severity", Severity.Error);
                        details.AddAttribute(99, "ChildContent", new RenderFragment(alert =>
                        {
                            alert.OpenComponent<MudText>(100);
                            alert.AddAttribute(101, "Class", "mb-1");
                            alert.AddAttribute(102, "ChildContent", new RenderFragment(text => text.AddContent(103, "This query is already closed.")));
                            alert.CloseComponent();
                        }));
                        details.CloseComponent();
                    }
                    else if (IsEditable)
                    {
                        details.OpenComponent<MudButton>(104);
                        details.AddAttribute(105, "zaldetor-id", "close_query_btn");
                        details.AddAttribute(106, "ButtonType", ButtonType.Button);
                        details.AddAttribute(107, "Variant", Variant.Filled);
                        details.AddAttribute(108, "Color", Color.Error);
                        // The handler is an EventCallback created with this as receiver. The
                        // component re-renders after it runs, and the popover nested in the button
                        // picks up the toggled isOpenPopover.
                        details.AddAttribute(109, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
                        {
                            isOpenPopover = !isOpenPopover;
                            StateHasChanged();
                        }));
                        details.AddAttribute(110, "ChildContent", new RenderFragment(button =>
                        {
                            // The popover is placed inside the button's ChildContent, so it is
                            // anchored to the CLOSE QUERY button. Open is bound to isOpenPopover,
                            // which makes the confirmation appear and disappear with that field.
                            button.AddMarkupContent(111, "\r\n                            CLOSE QUERY\r\n                            ");
                            button.OpenComponent<MudPopover>(112);
                            button.AddAttribute(113, "Open", isOpenPopover);
                            // FlipAlways lets MudPopover flip the confirmation to the other side
                            // when it would overflow the viewport. This matters because the drawer
                            // sits against the right edge.
                            button.AddAttribute(114, "OverflowBehavior", OverflowBehavior.FlipAlways);
                            button.AddAttribute(115, "AnchorOrigin", Origin.TopLeft);
                            button.AddAttribute(116, "TransformOrigin", Origin.TopLeft);
                            button.AddAttribute(117, "Paper", false);
                            button.AddAttribute(118, "ChildContent", new RenderFragment(popover =>
                            {
                                popover.OpenComponent<MudPaper>(119);
                                popover.AddAttribute(120, "Outlined", true);
                                popover.AddAttribute(121, "Class", "px-4 py-8");
                                popover.AddAttribute(122, "ChildContent", new RenderFragment(confirm =>
                                {
                                    confirm.OpenComponent<MudText>(123);
                                    confirm.AddAttribute(124, "ChildContent", new RenderFragment(text => text.AddMarkupContent(125, "<b>Are you sure you want to close this query?</b>")));
                                    confirm.CloseComponent();

                                    confirm.OpenElement(127, "div");
                                    confirm.AddAttribute(128, "class", "d-flex flex-row justify-content-center mt-4");
                                    confirm.AddAttribute(129, "style", "gap: 10px;");
                                    confirm.OpenComponent<LoadingButton>(130);
                                    // OnClickFunc takes a plain Func<Task>, not an EventCallback,
                                    // so finishing it does not re-render this component on its
                                    // own. The order matters. CloseQuery runs first, then the
                                    // popover flag is flipped off, and only then is
                                    // StateHasChanged called. On success that render sees Status
                                    // "closed", so the alert replaces this button and the message
                                    // form disappears.
                                    confirm.AddAttribute(131, "OnClickFunc", new Func<Task>(async () =>
                                    {
                                        await CloseQuery();
                                        isOpenPopover = !isOpenPopover;
                                        StateHasChanged();
                                    }));
                                    confirm.AddAttribute(132, "Variant", Variant.Filled);
                                    confirm.AddAttribute(133, "Color", Color.Success);
                                    confirm.AddAttribute(134, "Text", "Yes");
                                    // LoadingButton receives both texts, so "CLOSING..." can be
                                    // shown while the awaited CloseQuery call is still running.
                                    confirm.AddAttribute(135, "LoadingText", "CLOSING...");
                                    confirm.CloseComponent();
                                    confirm.OpenComponent<MudButton>(137);
                                    confirm.AddAttribute(138, "zaldetor-id", "no_btn");
                                    // This handler is an EventCallback with this as receiver.
                                    // Flipping isOpenPopover is enough, because the component
                                    // re-renders after the callback and the popover closes without
                                    // an explicit StateHasChanged.
                                    confirm.AddAttribute(139, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, _ =>
                                    {
                                        isOpenPopover = !isOpenPopover;
                                    }));
                                    confirm.AddAttribute(140, "Variant", Variant.Filled);
                                    confirm.AddAttribute(141, "Color", Color.Error);
                                    confirm.AddAttribute(142, "ChildContent", new RenderFragment(text => text.AddContent(143, "No")));
                                    confirm.CloseComponent();
                                    confirm.CloseElement();
                                }));
                                popover.CloseComponent();
                            }));
                            button.CloseComponent();
                        }));
                        details.CloseComponent();
                    }
                    details.CloseElement();
                }));
                drawer.CloseComponent();

                if (IsEditable)
                {
                    // The form needs an editable view, a loaded communication and a status other
                    // than "closed". Inside this branch AuditorCommunication is therefore
                    // non-null, so the later AuditorCommunication?. checks never yield null here.
                    if (AuditorCommunication?.Status != "closed" && AuditorCommunication != null)
                    {
                        drawer.OpenComponent<EditForm>(144);
                        // formModel is the object the EditContext tracks, and
                        // DataAnnotationsValidator validates its attributes. OnValidSubmit runs
                        // OnSubmit(true) only after that validation passes. The SEND and draft
                        // buttons below use ButtonType.Button, so they never submit the form. They
                        // call their handlers directly and do not pass through this callback.
                        drawer.AddAttribute(145, "Model", formModel);
                        drawer.AddAttribute(146, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, async () =>
                        {
                            await OnSubmit(true);
                        }));
                        drawer.AddAttribute(147, "ChildContent", new RenderFragment<EditContext>(context => form =>
                        {
                            form.OpenComponent<DataAnnotationsValidator>(148);
                            form.CloseComponent();

                            form.OpenComponent<MudExpansionPanel>(150);
                            form.AddAttribute(151, "Class", "pa-4 mt-8 mb-5");
                            form.AddAttribute(152, "HideIcon", true);
                            // isOpenSend is both passed in and written back from
                            // ExpandedChanged, which gives a manual two-way binding. The same
                            // field picks the title icon, so the icon always matches the panel
                            // state.
                            form.AddAttribute(153, "Expanded", isOpenSend);
                            form.AddAttribute(154, "ExpandedChanged", EventCallback.Factory.Create<bool>(this, value =>
                            {
                                isOpenSend = value;
                            }));
                            form.AddAttribute(155, "TitleContent", new RenderFragment(panelTitle =>
                            {
                                panelTitle.OpenComponent<MudItem>(156);
                                panelTitle.AddAttribute(157, "lg", 12);
                                panelTitle.AddAttribute(158, "ChildContent", new RenderFragment(item =>
                                {
                                    item.OpenElement(159, "div");
                                    item.AddAttribute(160, "class", "d-flex");
                                    item.OpenComponent<MudText>(161);
                                    item.AddAttribute(162, "Typo", Typo.h6);
                                    item.AddAttribute(163, "ChildContent", new RenderFragment(text => text.AddMarkupContent(164, "<b>Send Message</b>")));
                                    item.CloseComponent();
                                    item.OpenComponent<MudIcon>(166);
                                    // The two SVG markup strings are alternatives for one icon:
                                    // the first is shown while the panel is expanded and the
                                    // second while it is collapsed.
                                    item.AddAttribute(167, "Icon", isOpenSend
                                        ? "<rect fill=\"none\" height=\"24\" width=\"24\"/><path d=\"M22,3.41l-5.29,5.29L20,12h-8V4l3.29,3.29L20.59,2L22,3.41z M3.41,22l5.29-5.29L12,20v-8H4l3.29,3.29L2,20.59L3.41,22z\"/>"
                                        : "<rect fill=\"none\" height=\"24\" width=\"24\"/><polygon points=\"21,11 21,3 13,3 16.29,6.29 6.29,16.29 3,13 3,21 11,21 7.71,17.71 17.71,7.71\"/>");
                                    item.AddAttribute(168, "class", "ml-auto");
                                    item.CloseComponent();
                                    item.CloseElement();
                                }));
                                panelTitle.CloseComponent();
                            }));
                            form.AddAttribute(169, "ChildContent", new RenderFragment(panel =>
                            {
                                panel.OpenComponent<MudPaper>(170);
                                panel.AddAttribute(171, "Elevation", 0);
                                panel.AddAttribute(172, "ChildContent", new RenderFragment(content =>
                                {
                                    content.OpenElement(173, "div");
                                    content.AddAttribute(174, "style", "margin: 8px");
                                    content.OpenComponent<MudText>(175);
                                    content.AddAttribute(176, "Typo", Typo.body1);
                                    content.AddAttribute(177, "Style", "margin-top:16px; font-weight: 600; font-size: 16px; min-width: 130px;");
                                    content.AddAttribute(178, "ChildContent", new RenderFragment(text => text.AddMarkupContent(179, "<b>Message</b>")));
                                    content.CloseComponent();
                                    content.OpenElement(181, "div");
                                    content.AddAttribute(182, "style", "width: 100%; display: inline-grid;");
                                    // The For expression ties the text field to formModel.Message
                                    // in the EditContext. Validation messages and field state for
                                    // Message are then reported on this input.
                                    Expression<Func<string>> messageField = () => formModel.Message;
                                    content.OpenComponent<MudTextField<string>>(183);
                                    content.AddAttribute(184, "Lines", 3);
                                    content.AddAttribute(185, "Class", "textarea-text-color texarea-resize");
                                    content.AddAttribute(186, "Label", "Message");
                                    content.AddAttribute(187, "For", messageField);
                                    content.AddAttribute(188, "Required", true);
                                    // Value and ValueChanged together act as a hand-written
                                    // @bind-Value. Each change is copied into formModel.Message,
                                    // and the next render passes it back as Value.
                                    content.AddAttribute(189, "Value", formModel.Message);
                                    content.AddAttribute(190, "ValueChanged", EventCallback.Factory.Create<string>(this, value =>
                                    {
                                        formModel.Message = value;
                                    }));
                                    content.CloseComponent();
                                    content.CloseElement();
                                    content.CloseElement();

                                    content.OpenElement(192, "div");
                                    content.AddAttribute(193, "style", "margin: 8px");
                                    content.OpenComponent<FileUpload>(194);
                                    content.AddAttribute(195, "ZaldetorId", "attachments_file_input");
                                    content.AddAttribute(196, "Required", true);
                                    content.AddAttribute(197, "RequiredError", "For the files, please upload files that does not exceed 10MB.");
                                    content.AddAttribute(198, "Text", "Upload attachments (PDF, ZIP, DOC, DOCX, CSV, XLS, XLSX, PNG)");
                                    content.AddAttribute(199, "SubText", "not exceeding 10MB.");
                                    // Both file events wrap methods from the base class as Action
                                    // delegates inside EventCallbacks. Removing files calls
                                    // FilesRemove, adding files calls UploadFiles, and both
                                    // receive the FileUpload component's list of IBrowserFile.
                                    content.AddAttribute(200, "OnFilesRemoveChanged", EventCallback.Factory.Create<List<IBrowserFile>>(this, new Action<List<IBrowserFile>>(FilesRemove)));
                                    content.AddAttribute(201, "OnFilesChanged", EventCallback.Factory.Create<List<IBrowserFile>>(this, new Action<List<IBrowserFile>>(UploadFiles)));
                                    // The reference capture assigns the live FileUpload instance
                                    // to the inherited fileUpload field on each render of this
                                    // form. Until the form has rendered once, for example while
                                    // the query is closed or not editable, fileUpload is not set
                                    // from here.
                                    content.AddComponentReferenceCapture(202, reference => fileUpload = (FileUpload)reference);
                                    content.CloseComponent();
                                    content.CloseElement();

                                    // LastEdited of 0 is treated as "no draft". Any other value
                                    // shows the saved draft through CommunicationDraftMessage, and
                                    // the same test picks the buttons below.
                                    if (AuditorCommunication?.AuditorDraft.LastEdited != 0)
                                    {
                                        content.OpenComponent<CommunicationDraftMessage>(203);
                                        content.AddAttribute(204, "AuditorCommunication", AuditorCommunication);
                                        // CommunicationChanged is a plain Func, so the child hands
                                        // back an updated AuditorCommunication and
                                        // HandleCommunication decides how the view is refreshed.
                                        content.AddAttribute(205, "CommunicationChanged", new Func<AuditorCommunication, Task>(async e =>
                                        {
                                            await HandleCommunication(e);
                                        }));
                                        content.AddAttribute(206, "ShowAdditional", false);
                                        content.AddAttribute(207, "IsAuditor", true);
                                        content.CloseComponent();
                                    }

                                    content.OpenElement(208, "div");
                                    content.AddAttribute(209, "class", "d-flex justify-space-between ml-2 mt-5 w-100");
                                    content.OpenElement(210, "div");
                                    content.AddAttribute(211, "class", "d-flex flex-row");
                                    content.AddAttribute(212, "style", "gap: 12px;");
                                    // The button row depends on the draft state. With a draft
                                    // (LastEdited not 0), SEND calls OnSubmitCommunication(false,
                                    // true, true) and a CANCEL button with its own confirmation is
                                    // added. With LastEdited 0, only a SEND that calls
                                    // OnSubmit(true) is shown.
                                    if (AuditorCommunication?.AuditorDraft.LastEdited != 0)
                                    {
                                        content.OpenComponent<LoadingButton>(213);
                                        content.AddAttribute(214, "ButtonType", ButtonType.Button);
                                        // As with the close-query Yes, OnClickFunc is a plain
                                        // Func<Task>. Any re-render after sending has to come from
                                        // the awaited method itself.
                                        content.AddAttribute(215, "OnClickFunc", new Func<Task>(async () =>
                                        {
                                            await OnSubmitCommunication(false, true, true);
                                        }));
                                        content.AddAttribute(216, "Class", "mr-2");
                                        content.AddAttribute(217, "Variant", Variant.Filled);
                                        content.AddAttribute(218, "Color", Color.Success);
                                        content.AddAttribute(219, "Text", "SEND");
                                        content.AddAttribute(220, "LoadingText", "SENDING");
                                        content.CloseComponent();

                                        content.OpenComponent<MudButton>(222);
                                        content.AddAttribute(223, "zaldetor-id", "draft_close_btn");
                                        content.AddAttribute(224, "ButtonType", ButtonType.Button);
                                        content.AddAttribute(225, "Variant", Variant.Filled);
                                        content.AddAttribute(226, "Color", Color.Error);
                                        // Toggles isOpenPopoverDelete, the inherited flag for the
                                        // cancel-draft confirmation. That popover is nested in
                                        // this CANCEL button the same way the close-query popover
                                        // is nested in CLOSE QUERY.
                                        content.AddAttribute(227, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
                                        {
                                            isOpenPopoverDelete = !isOpenPopoverDelete;
                                            StateHasChanged();
                                        }));
                                        content.AddAttribute(228, "ChildContent", new RenderFragment(button =>
                                        {
                                            button.AddMarkupContent(229, "\r\n                                            CANCEL\r\n                                            ");
                                            button.OpenComponent<MudPopover>(230);
                                            button.AddAttribute(231, "Open", isOpenPopoverDelete);
                                            button.AddAttribute(232, "OverflowBehavior", OverflowBehavior.FlipAlways);
                                            button.AddAttribute(233, "AnchorOrigin", Origin.TopLeft);
                                            button.AddAttribute(234, "TransformOrigin", Origin.TopLeft);
                                            button.AddAttribute(235, "Paper", false);
                                            button.AddAttribute(236, "ChildContent", new RenderFragment(popover =>
                                            {
                                                popover.OpenComponent<MudPaper>(237);
                                                popover.AddAttribute(238, "Outlined", true);
                                                popover.AddAttribute(239, "Class", "px-4 py-8");
                                                popover.AddAttribute(240, "ChildContent", new RenderFragment(confirm =>
                                                {
                                                    confirm.OpenComponent<MudText>(241);
                                                    confirm.AddAttribute(242, "ChildContent", new RenderFragment(text => text.AddMarkupContent(243, "<b>Are you sure you want to cancel this draft query?</b>")));
                                                    confirm.CloseComponent();

                                                    confirm.OpenElement(245, "div");
                                                    confirm.AddAttribute(246, "class", "d-flex flex-row justify-content-center mt-4");
                                                    confirm.AddAttribute(247, "style", "gap: 10px;");
                                                    confirm.OpenComponent<LoadingButton>(248);
                                                    confirm.AddAttribute(249, "ZaldetorId", "draft_");
                                                    // The steps run in a fixed order. The draft is
                                                    // cancelled first, then the confirmation is flipped
                                                    // closed and rendered, and then
                                                    // OnCloseDrawerDraft(false) runs. The drawer-level
                                                    // handler is therefore reached only after the cancel
                                                    // call has finished.
                                                    confirm.AddAttribute(250, "OnClickFunc", new Func<Task>(async () =>
                                                    {
                                                        await CancelCommunication(true);
                                                        isOpenPopoverDelete = !isOpenPopoverDelete;
                                                        StateHasChanged();
                                                        await OnCloseDrawerDraft(false);
                                                    }));
                                                    confirm.AddAttribute(251, "Variant", Variant.Filled);
                                                    confirm.AddAttribute(252, "Color", Color.Success);
                                                    confirm.AddAttribute(253, "Text", "Yes");
                                                    confirm.AddAttribute(254, "LoadingText", "canceling...");
                                                    confirm.CloseComponent();
                                                    confirm.OpenComponent<MudButton>(256);
                                                    confirm.AddAttribute(257, "zaldetor-id", "draft_no_btn");
                                                    // An EventCallback with this as receiver, so
                                                    // flipping isOpenPopoverDelete re-renders and hides
                                                    // the draft confirmation without an explicit
                                                    // StateHasChanged.
                                                    confirm.AddAttribute(258, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, _ =>
                                                    {
                                                        isOpenPopoverDelete = !isOpenPopoverDelete;
                                                    }));
                                                    confirm.AddAttribute(259, "Variant", Variant.Filled);
                                                    confirm.AddAttribute(260, "Color", Color.Error);
                                                    confirm.AddAttribute(261, "ChildContent", new RenderFragment(text => text.AddContent(262, "No")));
                                                    confirm.CloseComponent();
                                                    confirm.CloseElement();
                                                }));
                                                popover.CloseComponent();
                                            }));
                                            button.CloseComponent();
                                        }));
                                        content.CloseComponent();
                                    }
                                    else
                                    {
                                        content.OpenComponent<LoadingButton>(263);
                                        // The SEND for a query without a draft runs the same
                                        // OnSubmit(true) as OnValidSubmit, but it is called
                                        // directly because ButtonType.Button does not submit the
                                        // EditForm.
                                        content.AddAttribute(264, "ZaldetorId", "draft_");
                                        content.AddAttribute(265, "ButtonType", ButtonType.Button);
                                        content.AddAttribute(266, "OnClickFunc", new Func<Task>(async () =>
                                        {
                                            await OnSubmit(true);
                                        }));
                                        content.AddAttribute(267, "Class", "mr-2");
                                        content.AddAttribute(268, "Variant", Variant.Filled);
                                        content.AddAttribute(269, "Color", Color.Success);
                                        content.AddAttribute(270, "Text", "SEND");
                                        content.AddAttribute(271, "LoadingText", "SENDING");
                                        content.CloseComponent();
                                    }
                                    content.CloseElement();

                                    // This check mirrors the one above. For example, with
                                    // LastEdited 0 the row shows SAVE AS DRAFT calling
                                    // SaveAsDraft(true). With any other value it shows UPDATE
                                    // DRAFT calling UpdateDraft(true).
                                    if (AuditorCommunication?.AuditorDraft.LastEdited == 0)
                                    {
                                        content.OpenComponent<LoadingButton>(272);
                                        content.AddAttribute(273, "ButtonType", ButtonType.Button);
                                        // Unlike SEND, these two buttons use the OnClick parameter
                                        // with an EventCallback created for this. This component
                                        // therefore re-renders once the awaited draft call
                                        // returns, which lets the LastEdited check switch the
                                        // buttons.
                                        content.AddAttribute(274, "OnClick", EventCallback.Factory.Create<string>(this, async () =>
                                        {
                                            await SaveAsDraft(true);
                                        }));
                                        content.AddAttribute(275, "Class", "mr-2");
                                        content.AddAttribute(276, "Variant", Variant.Outlined);
                                        content.AddAttribute(277, "Color", Color.Success);
                                        content.AddAttribute(278, "Text", "SAVE AS DRAFT");
                                        content.AddAttribute(279, "LoadingText", "SAVING");
                                        content.CloseComponent();
                                    }
                                    else
                                    {
                                        content.OpenComponent<LoadingButton>(280);
                                        content.AddAttribute(281, "ButtonType", ButtonType.Button);
                                        content.AddAttribute(282, "OnClick", EventCallback.Factory.Create<string>(this, async () =>
                                        {
                                            await UpdateDraft(true);
                                        }));
                                        content.AddAttribute(283, "Class", "mr-2");
                                        content.AddAttribute(284, "Variant", Variant.Outlined);
                                        content.AddAttribute(285, "Color", Color.Success);
                                        content.AddAttribute(286, "Text", "UPDATE DRAFT");
                                        content.AddAttribute(287, "LoadingText", "UPDATING");
                                        content.CloseComponent();
                                    }
                                    content.CloseElement();
                                }));
                                panel.CloseComponent();
                            }));
                            form.CloseComponent();
                        }));
                        drawer.CloseComponent();
                    }
                }

                // The history is rendered after the editable section and outside every IsEditable
                // and status check. Closed and read-only queries still list their messages.
                drawer.OpenComponent<CommunicationMessages>(288);
                drawer.AddAttribute(289, "AuditorCommunication", AuditorCommunication);
                drawer.CloseComponent();
                drawer.CloseElement();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Handles every way the drawer can be closed: the header back and close actions, and
        /// MudDrawer's own OpenChanged. Any pending close-query confirmation is cleared first, so
        /// reopening the drawer starts with the popover hidden.
        /// </summary>
        private async Task OnCloseDrawer(bool close)
        {
            if (isOpenPopover)
            {
                isOpenPopover = false;
            }
            // The argument is taken as the new open state. The header actions always pass false,
            // and MudDrawer passes whatever state it reports. Invoking the inherited OpenChanged
            // with the stored value keeps the parent's bound value in step.
            Open = close;
            await OpenChanged.InvokeAsync(Open);
        }

        /// <summary>
        /// Only reachable from the Yes button, which is rendered only while Status is not "closed".
        /// The status is changed on the shared AuditorCommunication object itself, so the details
        /// view sees the change on its next render.
        /// </summary>
        private async Task CloseQuery()
        {
            AuditorCommunication.Status = "closed";
            // The command carries the whole communication object. The status must be set before
            // the call, otherwise the edit request would send the old status.
            DataCommandClientResponse<ApiResponseDto>? response = await Mediatr.Send(new EditAuditorCommunicationRequestCommand
            {
                Communication = AuditorCommunication
            });

            // On failure the status is set back to "open" and an error toast is shown. The early
            // return means the success toast is only shown when IsSuccess is true. In either case
            // the caller still closes the popover and re-renders afterwards.
            if (!response.Data.IsSuccess)
            {
                //Revert if there is a failure
                AuditorCommunication.Status = "open";

                Toaster.Add("Failed to edit auditor query status. Please, try again later.", Severity.Error);
                return;
            }

            // Reached only after a successful response. Status stays "closed", so the next render
            // shows the closed alert and drops the message form.
            Toaster.Add("Your changes were submitted.", Severity.Success);
        }
    }
}

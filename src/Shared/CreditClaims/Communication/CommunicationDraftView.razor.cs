/*
 * Renders an auditor's draft-communication editor inside a temporary MudDrawer on the right,
 * building the render tree by hand with RenderTreeBuilder. BuildRenderTree opens the drawer, which
 * holds an EditForm over the inherited formModel. Inside the form are the type and classification
 * selects, a message box and a file upload, then a CommunicationDraftMessage child and a row of
 * action buttons. Field edits either write into formModel or go to inherited handlers, and SEND,
 * Update DRAFT and the delete confirmation call the inherited OnSubmitCommunication, UpdateDraft
 * and DeleteCommunication. The CANCEL button and the confirmation popover share the
 * isOpenPopoverDelete flag, and the sequence numbers run from 0 to 195 with each helper method
 * taking its own contiguous block.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Zaldetor.Model.CreditClaims.Communication;
using Zaldetor.Web.UI.Commons.Client.Input;
using Zaldetor.Web.UI.Commons.Client.Models.Communication;
using Zaldetor.Web.UI.Commons.Client.Shared.Misc;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace Zaldetor.Web.UI.Commons.Client.Shared.CreditClaims.Communication
{
    public class CommunicationDraftView : AuditorCommunicationBase
    {
        /// <summary>
        /// Static, so every instance shares this one list. Its order is the order of the
        /// classification menu, and each entry is both the stored value and the shown text.
        /// </summary>
        private static readonly List<string> Classifications = new List<string> { "CR", "CAR" };

        /// <summary>
        /// Because the drawer is Temporary, it closes itself on an outside click and reports the
        /// new state through OpenChanged, which is routed to the inherited OnCloseDrawerDraft. Open
        /// comes from the inherited state, so the drawer shows only while that value is true.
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
            builder.AddAttribute(7, "OpenChanged", EventCallback.Factory.Create<bool>(this, new Func<bool, Task>(OnCloseDrawerDraft)));
            builder.AddAttribute(8, "ChildContent", (RenderFragment)BuildDrawerContent);
            builder.CloseComponent();
        }

        /// <summary>
        /// The EditForm is bound to formModel, and the For expressions on the inputs below must
        /// point at members of that same object for field validation to attach.
        /// </summary>
        private void BuildDrawerContent(RenderTreeBuilder builder)
        {
            builder.OpenComponent<EditForm>(9);
            builder.AddAttribute(10, "Model", (object)formModel);
            // This runs the same call as the SEND button. Both action buttons are
            // ButtonType.Button, though, so clicking SEND calls OnSubmitCommunication directly
            // rather than going through EditForm validation.
            builder.AddAttribute(11, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, async () => await OnSubmitCommunication(null, null, true)));
            // The EditContext argument is ignored. The lambda simply returns the BuildFormContent
            // method group, converted to a RenderFragment.
            builder.AddAttribute(12, "ChildContent", (RenderFragment<EditContext>)(context => BuildFormContent));
            builder.CloseComponent();
        }

        private void BuildFormContent(RenderTreeBuilder builder)
        {
            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "class", "p-4");

            builder.OpenComponent<MudText>(15);
            builder.AddAttribute(16, "Typo", Typo.h6);
            builder.AddAttribute(17, "Class", "mb-8");
            builder.AddAttribute(18, "ChildContent", (RenderFragment)(title => title.AddMarkupContent(19, "<b>Add New Communication (Draft)</b>")));
            builder.CloseComponent();
            // The whitespace-only markup frames reproduce the spacing of a Razor template and have
            // no effect on layout.
            builder.AddMarkupContent(20, "\r\n\r\n            ");

            builder.OpenComponent<MudPaper>(21);
            builder.AddAttribute(22, "Class", "pa-4 mb-5");
            builder.AddAttribute(23, "Elevation", 0);
            builder.AddAttribute(24, "ChildContent", (RenderFragment)BuildCommunicationFields);
            builder.CloseComponent();
            // The sequence number jumps from 24 to 123 because BuildCommunicationFields uses 25
            // through 122. New frames added here need numbers that stay unique and increasing
            // within this fragment.
            builder.AddMarkupContent(123, "\r\n\r\n            ");

            builder.OpenComponent<CommunicationDraftMessage>(124);
            builder.AddAttribute(125, "AuditorCommunication", AuditorCommunication);
            // Passed as a plain delegate, so each communication edited in the child is handed to
            // the inherited HandleCommunication.
            builder.AddAttribute(126, "CommunicationChanged", new Func<AuditorCommunication, Task>(async communication => await HandleCommunication(communication)));
            builder.AddAttribute(127, "IsAuditor", true);
            builder.CloseComponent();
            builder.AddMarkupContent(128, "\r\n\r\n            ");

            builder.OpenComponent<MudPaper>(129);
            builder.AddAttribute(130, "Class", "pa-4 mt-5");
            builder.AddAttribute(131, "Elevation", 0);
            builder.AddAttribute(132, "ChildContent", (RenderFragment)BuildActions);
            builder.CloseComponent();

            builder.CloseElement();
        }

        /// <summary>
        /// Lays out a header, a row holding the Type and Classification selects side by side (each
        /// w-50), the message field and the file upload, all under the MudPaper from
        /// BuildFormContent.
        /// </summary>
        private void BuildCommunicationFields(RenderTreeBuilder builder)
        {
            builder.OpenElement(25, "div");
            builder.AddAttribute(26, "class", "d-flex flex-row ml-2 mb-8 w-100");
            builder.AddAttribute(27, "style", "gap: 40px;");
            builder.OpenComponent<MudText>(28);
            builder.AddAttribute(29, "Typo", Typo.body1);
            builder.AddAttribute(30, "Style", "font-weight: 600; font-size: 20px; min-width: 130px;");
            builder.AddAttribute(31, "ChildContent", (RenderFragment)(header => header.AddMarkupContent(32, "<b>Communication (Draft)</b>")));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(33, "\r\n\r\n                ");

            builder.OpenElement(34, "div");
            builder.AddAttribute(35, "class", "mb-5");
            builder.AddAttribute(36, "style", "margin: 8px; margin-top: 24px;");
            builder.OpenElement(37, "div");
            builder.AddAttribute(38, "class", "d-flex flex-row");
            builder.AddAttribute(39, "style", "gap: 20px;");

            builder.OpenElement(40, "div");
            builder.AddAttribute(41, "class", "w-50");
            builder.OpenComponent<MudText>(42);
            builder.AddAttribute(43, "Typo", Typo.body1);
            builder.AddAttribute(44, "Style", "min-width: 130px;");
            builder.AddAttribute(45, "ChildContent", (RenderFragment)(label => label.AddContent(46, "Type")));
            builder.CloseComponent();
            builder.AddMarkupContent(47, "\r\n                            ");
            builder.OpenElement(48, "div");
            builder.AddAttribute(49, "style", "margin-left: 8px; width: 100%; display: inline-grid;");
            builder.OpenComponent<MudSelect<string>>(50);
            builder.AddAttribute(51, "Variant", Variant.Text);
            // Unlike the other fields, the chosen type is not written to formModel here but sent
            // to the inherited CommunicationChanged handler. If that handler does not set
            // formModel.Type, the select snaps back to the old value on the next render.
            builder.AddAttribute(52, "Value", formModel.Type);
            builder.AddAttribute(53, "ValueChanged", EventCallback.Factory.Create<string>(this, CommunicationChanged));
            builder.AddAttribute(54, "Placeholder", "Type");
            builder.AddAttribute(55, "For", (System.Linq.Expressions.Expression<Func<string>>)(() => formModel.Type));
            builder.AddAttribute(56, "AnchorOrigin", Origin.BottomCenter);
            // Clearable lets the user empty the select, and in that case the handler receives null
            // rather than one of the two item values.
            builder.AddAttribute(57, "Clearable", true);
            builder.AddAttribute(58, "ChildContent", (RenderFragment)(items =>
            {
                items.OpenComponent<MudSelectItem<string>>(59);
                // The stored values are lowercase ("communication", "query"), while the text shown
                // is uppercase. Any comparison against formModel.Type must use the lowercase form.
                items.AddAttribute(60, "Value", "communication");
                items.AddAttribute(61, "ChildContent", (RenderFragment)(item => item.AddContent(62, "COMMUNICATION")));
                items.CloseComponent();
                items.AddMarkupContent(63, "\r\n                                    ");
                items.OpenComponent<MudSelectItem<string>>(64);
                items.AddAttribute(65, "Value", "query");
                items.AddAttribute(66, "ChildContent", (RenderFragment)(item => item.AddContent(67, "QUERY")));
                items.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(68, "\r\n                        ");

            builder.OpenElement(69, "div");
            builder.AddAttribute(70, "class", "w-50");
            builder.OpenComponent<MudText>(71);
            builder.AddAttribute(72, "Typo", Typo.body1);
            builder.AddAttribute(73, "Style", "min-width: 130px;");
            builder.AddAttribute(74, "ChildContent", (RenderFragment)(label => label.AddContent(75, "Classification")));
            builder.CloseComponent();
            builder.AddMarkupContent(76, "\r\n                            ");
            builder.OpenElement(77, "div");
            builder.AddAttribute(78, "style", "margin-left: 8px; width: 100%; display: inline-grid;");
            builder.OpenComponent<MudSelect<string>>(79);
            builder.AddAttribute(80, "Variant", Variant.Text);
            builder.AddAttribute(81, "Placeholder", "Classification");
            builder.AddAttribute(82, "For", (System.Linq.Expressions.Expression<Func<string>>)(() => formModel.Classification));
            builder.AddAttribute(83, "AnchorOrigin", Origin.BottomCenter);
            builder.AddAttribute(84, "Clearable", true);
            // While disableCommunications is true the classification cannot be changed, but
            // whatever value formModel.Classification already holds is still shown.
            builder.AddAttribute(85, "Disabled", disableCommunications);
            builder.AddAttribute(86, "Value", formModel.Classification);
            builder.AddAttribute(87, "ValueChanged", EventCallback.Factory.Create<string>(this, value => formModel.Classification = value));
            builder.AddAttribute(88, "ChildContent", (RenderFragment)(items =>
            {
                // Sequence numbers 89 to 92 repeat on every pass through the loop, and there is no
                // @key, so the diff matches items by position. With "CR" and "CAR" this gives two
                // items, both reusing 89.
                foreach (var classification in Classifications)
                {
                    items.OpenComponent<MudSelectItem<string>>(89);
                    items.AddAttribute(90, "Value", classification);
                    // The foreach variable is a fresh variable on each iteration, so every item's
                    // fragment captures its own classification text.
                    items.AddAttribute(91, "ChildContent", (RenderFragment)(item => item.AddContent(92, classification)));
                    items.CloseComponent();
                }
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(93, "\r\n\r\n                ");

            builder.OpenElement(94, "div");
            builder.AddAttribute(95, "style", "margin: 8px");
            builder.OpenComponent<MudText>(96);
            builder.AddAttribute(97, "Typo", Typo.body1);
            builder.AddAttribute(98, "Style", "min-width: 130px;");
            builder.AddAttribute(99, "ChildContent", (RenderFragment)(label => label.AddContent(100, "Message")));
            builder.CloseComponent();
            builder.AddMarkupContent(101, "\r\n                    ");
            builder.OpenElement(102, "div");
            builder.AddAttribute(103, "style", "margin-left: 8px; width: 100%; display: inline-grid;");
            builder.OpenComponent<MudTextField<string>>(104);
            builder.AddAttribute(105, "Lines", 3);
            builder.AddAttribute(106, "Class", "textarea-text-color texarea-resize");
            builder.AddAttribute(107, "Placeholder", "Message");
            builder.AddAttribute(108, "For", (System.Linq.Expressions.Expression<Func<string>>)(() => formModel.Message));
            // Immediate pushes the value on every keystroke, so formModel.Message is current even
            // if SEND is clicked before the field loses focus.
            builder.AddAttribute(109, "Immediate", true);
            builder.AddAttribute(110, "Value", formModel.Message);
            builder.AddAttribute(111, "ValueChanged", EventCallback.Factory.Create<string>(this, value => formModel.Message = value));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(112, "\r\n\r\n                ");

            builder.OpenElement(113, "div");
            builder.AddAttribute(114, "style", "margin: 8px");
            // Added uploads go to the inherited UploadFiles and removals go to FilesRemove, each
            // as a List of IBrowserFile. The Required and RequiredError values are parameters of
            // this FileUpload component.
            builder.OpenComponent<FileUpload>(115);
            builder.AddAttribute(116, "Required", true);
            builder.AddAttribute(117, "RequiredError", "For the files, please upload files that does not exceed 10MB.");
            builder.AddAttribute(118, "Text", "Upload attachments (PDF, ZIP, DOC, DOCX, CSV, XLS, XLSX, PNG, JPG)");
            builder.AddAttribute(119, "SubText", "not exceeding 10MB.");
            builder.AddAttribute(120, "OnFilesRemoveChanged", EventCallback.Factory.Create<List<IBrowserFile>>(this, FilesRemove));
            builder.AddAttribute(121, "OnFilesChanged", EventCallback.Factory.Create<List<IBrowserFile>>(this, UploadFiles));
            // fileUpload is assigned only after this frame has been rendered, so it is null before
            // the first render completes.
            builder.AddComponentReferenceCapture(122, component => fileUpload = (FileUpload)component);
            builder.CloseComponent();
            builder.CloseElement();
        }

        /// <summary>
        /// justify-space-between pushes the SEND/CANCEL group to the left and Update DRAFT to the
        /// right.
        /// </summary>
        private void BuildActions(RenderTreeBuilder builder)
        {
            builder.OpenElement(133, "div");
            builder.AddAttribute(134, "class", "d-flex justify-space-between ml-2 w-100");
            builder.OpenElement(135, "div");
            builder.AddAttribute(136, "class", "d-flex flex-row");
            builder.AddAttribute(137, "style", "gap: 12px;");

            builder.OpenComponent<LoadingButton>(138);
            builder.AddAttribute(139, "ButtonType", ButtonType.Button);
            // SEND passes the same arguments (null, null, true) as the EditForm's OnValidSubmit.
            builder.AddAttribute(140, "OnClickFunc", new Func<Task>(async () => await OnSubmitCommunication(null, null, true)));
            builder.AddAttribute(141, "Class", "mr-2");
            builder.AddAttribute(142, "Variant", Variant.Filled);
            builder.AddAttribute(143, "Color", Color.Success);
            builder.AddAttribute(144, "Text", "SEND");
            builder.AddAttribute(145, "LoadingText", "SENDING");
            builder.CloseComponent();
            builder.AddMarkupContent(146, "\r\n                        ");

            builder.OpenComponent<MudButton>(147);
            builder.AddAttribute(148, "zaldetor-id", "cancel_btn");
            builder.AddAttribute(149, "ButtonType", ButtonType.Button);
            builder.AddAttribute(150, "Variant", Variant.Filled);
            builder.AddAttribute(151, "Color", Color.Error);
            // CANCEL does not close the drawer. It toggles the delete popover, so a second click
            // on CANCEL hides the popover again.
            builder.AddAttribute(152, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
            {
                isOpenPopoverDelete = !isOpenPopoverDelete;
                StateHasChanged();
            }));
            builder.AddAttribute(153, "ChildContent", (RenderFragment)(content =>
            {
                content.AddMarkupContent(154, "\r\n                            CANCEL\r\n                            ");
                // The popover is nested in the CANCEL button's content and anchored at its
                // top-left corner. FlipAlways lets it flip to the opposite side when the space
                // runs out.
                content.OpenComponent<MudPopover>(155);
                content.AddAttribute(156, "Open", isOpenPopoverDelete);
                content.AddAttribute(157, "OverflowBehavior", OverflowBehavior.FlipAlways);
                content.AddAttribute(158, "AnchorOrigin", Origin.TopLeft);
                content.AddAttribute(159, "TransformOrigin", Origin.TopLeft);
                content.AddAttribute(160, "Paper", false);
                content.AddAttribute(161, "ChildContent", (RenderFragment)BuildDeleteConfirmation);
                content.CloseComponent();
            }));
            builder.CloseComponent();

            builder.CloseElement();
            // The jump from 161 to 187 leaves room for BuildDeleteConfirmation, which uses 162
            // through 186 inside the popover.
            builder.AddMarkupContent(187, "\r\n                    ");

            builder.OpenComponent<LoadingButton>(188);
            builder.AddAttribute(189, "ButtonType", ButtonType.Button);
            // The EventCallback<string> ignores its argument and always calls UpdateDraft with
            // true.
            builder.AddAttribute(190, "OnClick", EventCallback.Factory.Create<string>(this, async () => await UpdateDraft(true)));
            builder.AddAttribute(191, "Class", "mr-2");
            builder.AddAttribute(192, "Variant", Variant.Outlined);
            builder.AddAttribute(193, "Color", Color.Success);
            builder.AddAttribute(194, "Text", "Update DRAFT");
            builder.AddAttribute(195, "LoadingText", "Updating");
            builder.CloseComponent();

            builder.CloseElement();
        }

        /// <summary>
        /// Builds the popover body: a question plus Yes and No buttons, both acting on
        /// isOpenPopoverDelete.
        /// </summary>
        private void BuildDeleteConfirmation(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudPaper>(162);
            builder.AddAttribute(163, "Outlined", true);
            builder.AddAttribute(164, "Class", "px-4 py-8");
            builder.AddAttribute(165, "ChildContent", (RenderFragment)(paper =>
            {
                paper.OpenComponent<MudText>(166);
                paper.AddAttribute(167, "ChildContent", (RenderFragment)(question => question.AddMarkupContent(168, "<b>Are you sure you want to delete this communication?</b>")));
                paper.CloseComponent();
                paper.AddMarkupContent(169, "\r\n                                    ");

                paper.OpenElement(170, "div");
                paper.AddAttribute(171, "class", "d-flex flex-row justify-content-center mt-4");
                paper.AddAttribute(172, "style", "gap: 10px;");

                paper.OpenComponent<LoadingButton>(173);
                // The steps run in order: await the delete, hide the popover, re-render, then
                // close the drawer. If DeleteCommunication throws, the remaining steps are skipped
                // and the popover and drawer stay open.
                paper.AddAttribute(174, "OnClickFunc", new Func<Task>(async () =>
                {
                    await DeleteCommunication();
                    // The flag is toggled, not set. It is true while this button is visible, so
                    // the toggle sets it to false.
                    isOpenPopoverDelete = !isOpenPopoverDelete;
                    StateHasChanged();
                    // Passes false, the same value the drawer sends through OpenChanged when it is
                    // dismissed, so deleting and dismissing share one close path.
                    await OnCloseDrawerDraft(false);
                }));
                paper.AddAttribute(175, "Variant", Variant.Filled);
                paper.AddAttribute(176, "Color", Color.Success);
                paper.AddAttribute(177, "Text", "Yes");
                paper.AddAttribute(178, "LoadingText", "Deleting...");
                paper.CloseComponent();
                paper.AddMarkupContent(179, "\r\n                                        ");

                paper.OpenComponent<MudButton>(180);
                paper.AddAttribute(181, "zaldetor-id", "no_btn");
                // Toggles the flag back to false. The EventCallback re-renders the component
                // afterwards, which hides the popover without deleting anything.
                paper.AddAttribute(182, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, (MouseEventArgs _) => isOpenPopoverDelete = !isOpenPopoverDelete));
                paper.AddAttribute(183, "Variant", Variant.Filled);
                paper.AddAttribute(184, "Color", Color.Error);
                paper.AddAttribute(185, "ChildContent", (RenderFragment)(label => label.AddContent(186, "No")));
                paper.CloseComponent();

                paper.CloseElement();
            }));
            builder.CloseComponent();
        }
    }
}

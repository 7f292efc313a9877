/*
 * Renders a right-anchored drawer form for starting an auditor communication on a credit claim and
 * turns the input into an AuditorCommunication record sent through MediatR. A parent must call
 * Prepare with the claim first: it resets the form and assigns a new communication Id. Picked
 * files are validated, read into memory as FileStreamDto items and dropped again by name when
 * removed. On send or save as draft, OnSubmit uploads each held file with a snapshot, builds the
 * record from the returned URIs and sends a create command. It then closes the drawer through
 * OpenChanged and raises OnChange.
 */
using System.Linq.Expressions;
using Zaldetor.CosmosDB.Extensions;
using Zaldetor.Model.CreditClaims;
using Zaldetor.Model.CreditClaims.Communication;
using Zaldetor.Model.Users;
using Zaldetor.Web.UI.Commons.Client.Commands;
using Zaldetor.Web.UI.Commons.Client.Helpers;
using Zaldetor.Web.UI.Commons.Client.Input;
using Zaldetor.Web.UI.Commons.Client.Models.Communication;
using Zaldetor.Web.UI.Commons.Client.Shared.Misc;
using Zaldetor.Web.UI.Commons.Client.Shared.Misc.BackDrawer;
using Zaldetor.Web.UI.Commons.Client.Validation;
using Zaldetor.Web.UI.Shared.Model;
using MediatR;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace Zaldetor.Web.UI.Commons.Client.Shared.CreditClaims.Communication
{
    /// <summary>
    /// Must be given the Auditor parameter and a Prepare call before OnSubmit runs, because
    /// OnSubmit dereferences Auditor, CreditClaim and CreditClaim.Project without null checks.
    /// </summary>
    public class CommunicationEdit : BaseDrawerComponent
    {
        /// <summary>
        /// Starts as a plain instance and is replaced by the rendered component through the
        /// reference capture in BuildPaperContent. UploadFiles then calls Clear on the rendered
        /// uploader when a batch is rejected.
        /// </summary>
        private FileUpload fileUpload = new FileUpload();

        private User userProfile = new User();
        /// <summary>
        /// In-memory attachments waiting to be uploaded; nothing is stored until OnSubmit runs.
        /// Prepare resets the list, as does an empty upload event.
        /// </summary>
        private List<FileStreamDto> Files { get; set; } = new List<FileStreamDto>();

        /// <summary>
        /// Raised at the end of OnSubmit with the record that was built, whether the create command
        /// succeeded or not, so the parent can refresh.
        /// </summary>
        [Parameter] public EventCallback<AuditorCommunication> OnChange { get; set; }
        [Parameter] public Zaldetor.Model.Users.Auditor? Auditor { get; set; }
        /// <summary>
        /// Bound two ways with OpenChanged; OnCloseDrawer writes the new value here and reports it,
        /// so the parent's copy stays in step.
        /// </summary>
        [Parameter] public bool Open { get; set; }
        [Parameter] public EventCallback<bool> OpenChanged { get; set; }
        private bool IsLoading { get; set; }

        [Inject] private IMediator Mediatr { get; set; }
        [Inject] private ISnackbar Toaster { get; set; }

        private CreditClaim CreditClaim { get; set; }
        private CommunicationFormModel communicationFormModel = new CommunicationFormModel();
        /// <summary>
        /// Rebuilt by Prepare for each new conversation. OnSubmit adds a message to its existing
        /// Messages list, so without that reset a second submit would carry the earlier message as
        /// well.
        /// </summary>
        private AuditorCommunication AuditorCommunication { get; set; } = new AuditorCommunication();

        /// <summary>
        /// MIME types accepted for attachments, passed to FileValidator.Validate. Both image/jpeg
        /// and image/jpg are listed, and application/octet-stream lets through files whose type the
        /// browser does not recognise.
        /// </summary>
        private static readonly string[] AttachmentContentTypes =
        {
            "application/pdf",
            "application/zip",
            "multipart/x-zip",
            "application/octet-stream",
            "application/msword",
            "application/vnd.openxmlformats-officedocument.wordprocessingml.document",
            "text/csv",
            "application/vnd.ms-excel",
            "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet",
            "image/png",
            "image/jpeg",
            "image/jpg"
        };

        /// <summary>
        /// Builds the drawer by hand instead of from Razor markup. Each sequence number must stay
        /// fixed for its place in the code so Blazor can diff renders; gaps between numbers are
        /// allowed, but numbers must not be reused at different places within one builder.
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
            // The drawer reports its new open state (for example false when the overlay is
            // clicked), and OnCloseDrawer stores and forwards that value.
            builder.AddAttribute(7, "OpenChanged", EventCallback.Factory.Create<bool>(this, OnCloseDrawer));
            builder.AddAttribute(8, "ChildContent", (RenderFragment)(drawer =>
            {
                drawer.OpenComponent<BackDrawerComponent>(9);
                drawer.AddAttribute(10, "Title", BackTitle);
                // Back and close both call OnCloseDrawer(false), so either one only hides the
                // drawer and keeps the form content until the next Prepare.
                drawer.AddAttribute(11, "OnBack", EventCallback.Factory.Create(this, () => OnCloseDrawer(false)));
                drawer.AddAttribute(12, "OnClose", EventCallback.Factory.Create(this, () => OnCloseDrawer(false)));
                drawer.CloseComponent();

                drawer.OpenComponent<EditForm>(14);
                // EditForm validates communicationFormModel, and the DataAnnotationsValidator
                // added in BuildFormContent supplies its attribute rules.
                drawer.AddAttribute(15, "Model", communicationFormModel);
                drawer.AddAttribute(16, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, () => OnSubmit(false)));
                // The EditContext argument is not used; the method group BuildFormContent is
                // converted to a RenderFragment for every render of the form.
                drawer.AddAttribute(17, "ChildContent", (RenderFragment<EditContext>)(context => BuildFormContent));
                drawer.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Lays out the validator, the title and a paper panel whose content comes from
        /// BuildPaperContent.
        /// </summary>
        private void BuildFormContent(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DataAnnotationsValidator>(18);
            builder.CloseComponent();

            builder.OpenElement(20, "div");
            builder.AddAttribute(21, "class", "pl-4 pr-4 pb-4");

            builder.OpenComponent<MudText>(22);
            builder.AddAttribute(23, "Typo", Typo.h6);
            builder.AddAttribute(24, "Class", "mb-8");
            builder.AddAttribute(25, "ChildContent", (RenderFragment)(title => title.AddMarkupContent(26, "<b>Add New Communication</b>")));
            builder.CloseComponent();

            builder.OpenComponent<MudPaper>(28);
            builder.AddAttribute(29, "Class", "pa-4");
            builder.AddAttribute(30, "Elevation", 0);
            builder.AddAttribute(31, "ChildContent", (RenderFragment)BuildPaperContent);
            builder.CloseComponent();

            builder.CloseElement();
        }

        /// <summary>
        /// Renders the Type and Classification selects side by side, then the message field, the
        /// uploader and the three action buttons. Every value comes from communicationFormModel,
        /// and every ValueChanged writes back into it.
        /// </summary>
        private void BuildPaperContent(RenderTreeBuilder builder)
        {
            builder.OpenElement(32, "div");
            builder.AddAttribute(33, "class", "d-flex flex-row ml-2 mb-8 w-100");
            builder.AddAttribute(34, "style", "gap: 40px;");
            builder.OpenComponent<MudText>(35);
            builder.AddAttribute(36, "Typo", Typo.body1);
            builder.AddAttribute(37, "Style", "font-weight: 600; font-size: 20px; min-width: 130px;");
            builder.AddAttribute(38, "ChildContent", (RenderFragment)(header => header.AddMarkupContent(39, "<b>Communication</b>")));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(41, "div");
            builder.AddAttribute(42, "class", "mb-5");
            builder.AddAttribute(43, "style", "margin: 8px; margin-top: 24px;");
            builder.OpenElement(44, "div");
            builder.AddAttribute(45, "class", "d-flex flex-row");
            builder.AddAttribute(46, "style", "gap: 20px;");

            builder.OpenElement(47, "div");
            builder.AddAttribute(48, "class", "w-50");
            builder.OpenComponent<MudText>(49);
            builder.AddAttribute(50, "Typo", Typo.body1);
            builder.AddAttribute(51, "Style", "min-width: 130px;");
            builder.AddAttribute(52, "ChildContent", (RenderFragment)(label => label.AddContent(53, "Type")));
            builder.CloseComponent();
            builder.OpenElement(55, "div");
            builder.AddAttribute(56, "style", "margin-left: 8px; width: 100%; display: inline-grid;");
            builder.OpenComponent<MudSelect<string>>(57);
            builder.AddAttribute(58, "Variant", Variant.Text);
            builder.AddAttribute(59, "Value", communicationFormModel.Type);
            // Type changes go through CommunicationChanged and not a plain setter, because
            // choosing a type also decides whether Classification can be edited.
            builder.AddAttribute(60, "ValueChanged", EventCallback.Factory.Create<string>(this, CommunicationChanged));
            builder.AddAttribute(61, "Placeholder", "Type");
            // The For expression ties the select to the model property so validation messages for
            // Type show up under it.
            builder.AddAttribute(62, "For", (Expression<Func<string>>)(() => communicationFormModel.Type));
            builder.AddAttribute(63, "AnchorOrigin", Origin.BottomCenter);
            builder.AddAttribute(64, "Clearable", true);
            builder.AddAttribute(65, "ChildContent", (RenderFragment)(items =>
            {
                items.OpenComponent<MudSelectItem<string>>(66);
                items.AddAttribute(67, "Value", "communication");
                items.AddAttribute(68, "ChildContent", (RenderFragment)(text => text.AddContent(69, "COMMUNICATION")));
                items.CloseComponent();

                items.OpenComponent<MudSelectItem<string>>(71);
                items.AddAttribute(72, "Value", "query");
                items.AddAttribute(73, "ChildContent", (RenderFragment)(text => text.AddContent(74, "QUERY")));
                items.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(76, "div");
            builder.AddAttribute(77, "class", "w-50");
            builder.OpenComponent<MudText>(78);
            builder.AddAttribute(79, "Typo", Typo.body1);
            builder.AddAttribute(80, "Style", "min-width: 130px;");
            builder.AddAttribute(81, "ChildContent", (RenderFragment)(label => label.AddContent(82, "Classification")));
            builder.CloseComponent();
            builder.OpenElement(84, "div");
            builder.AddAttribute(85, "style", "margin-left: 8px; width: 100%; display: inline-grid;");
            builder.OpenComponent<MudSelect<string>>(86);
            builder.AddAttribute(87, "Variant", Variant.Text);
            builder.AddAttribute(88, "Placeholder", "Classification");
            builder.AddAttribute(89, "For", (Expression<Func<string>>)(() => communicationFormModel.Classification));
            builder.AddAttribute(90, "AnchorOrigin", Origin.BottomCenter);
            builder.AddAttribute(91, "Clearable", true);
            // Set by CommunicationChanged; true only after "communication" is chosen, which also
            // empties the classification.
            builder.AddAttribute(92, "Disabled", disableCommunications);
            builder.AddAttribute(93, "Value", communicationFormModel.Classification);
            builder.AddAttribute(94, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { communicationFormModel.Classification = value; }));
            builder.AddAttribute(95, "ChildContent", (RenderFragment)(items =>
            {
                // Each loop pass reuses sequence numbers 96 to 99. This is allowed because the
                // numbers stay tied to one place in the code, and Blazor matches the repeated
                // items by their order.
                foreach (var classification in new List<string> { "CR", "CAR" })
                {
                    items.OpenComponent<MudSelectItem<string>>(96);
                    items.AddAttribute(97, "Value", classification);
                    items.AddAttribute(98, "ChildContent", (RenderFragment)(text => text.AddContent(99, classification)));
                    items.CloseComponent();
                }
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(101, "div");
            builder.AddAttribute(102, "style", "margin: 8px");
            builder.OpenComponent<MudText>(103);
            builder.AddAttribute(104, "Typo", Typo.body1);
            builder.AddAttribute(105, "Style", "min-width: 130px;");
            builder.AddAttribute(106, "ChildContent", (RenderFragment)(label => label.AddContent(107, "Message")));
            builder.CloseComponent();
            builder.OpenElement(109, "div");
            builder.AddAttribute(110, "style", "margin-left: 8px; width: 100%; display: inline-grid;");
            builder.OpenComponent<MudTextField<string>>(111);
            builder.AddAttribute(112, "Lines", 3);
            builder.AddAttribute(113, "Class", "textarea-text-color texarea-resize");
            builder.AddAttribute(114, "Placeholder", "Message");
            builder.AddAttribute(115, "For", (Expression<Func<string>>)(() => communicationFormModel.Message));
            // Immediate pushes each keystroke into communicationFormModel.Message instead of
            // waiting until the field loses focus, so the latest text is already in the model when
            // a button is clicked.
            builder.AddAttribute(116, "Immediate", true);
            builder.AddAttribute(117, "Value", communicationFormModel.Message);
            builder.AddAttribute(118, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { communicationFormModel.Message = value; }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(120, "div");
            builder.AddAttribute(121, "style", "margin: 8px");
            builder.OpenComponent<FileUpload>(122);
            builder.AddAttribute(123, "Required", true);
            builder.AddAttribute(124, "RequiredError", "For the files, please upload files that does not exceed 10MB.");
            builder.AddAttribute(125, "Text", "Upload attachments (PDF, ZIP, DOC, DOCX, CSV, XLS, XLSX, PNG, JPG)");
            builder.AddAttribute(126, "SubText", "not exceeding 10MB.");
            // Removal and selection events from the uploader are routed to FilesRemove and
            // UploadFiles, which keep Files in step with what the uploader shows.
            builder.AddAttribute(127, "OnFilesRemoveChanged", EventCallback.Factory.Create<List<IBrowserFile>>(this, FilesRemove));
            builder.AddAttribute(128, "OnFilesChanged", EventCallback.Factory.Create<List<IBrowserFile>>(this, UploadFiles));
            builder.AddComponentReferenceCapture(129, component => fileUpload = (FileUpload)component);
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(131, "div");
            builder.AddAttribute(132, "class", "d-flex justify-space-between ml-2 mt-5 w-100");
            builder.OpenElement(133, "div");
            builder.AddAttribute(134, "class", "d-flex flex-row");

            // SEND is a plain button that calls OnSubmit(false) through OnClickFunc directly, not
            // a submit button, so it does not go through the EditForm's OnValidSubmit.
            builder.OpenComponent<LoadingButton>(135);
            builder.AddAttribute(136, "ButtonType", ButtonType.Button);
            builder.AddAttribute(137, "OnClickFunc", (Func<Task>)(() => OnSubmit(false)));
            builder.AddAttribute(138, "Class", "mr-2");
            builder.AddAttribute(139, "Variant", Variant.Filled);
            builder.AddAttribute(140, "Color", Color.Success);
            builder.AddAttribute(141, "Text", "SEND");
            builder.AddAttribute(142, "LoadingText", "SENDING");
            builder.CloseComponent();

            builder.OpenComponent<LoadingButton>(144);
            builder.AddAttribute(145, "ButtonType", ButtonType.Button);
            // The callback is typed on string to match the button's OnClick, and the argument is
            // ignored; cancel only hides the drawer.
            builder.AddAttribute(146, "OnClick", EventCallback.Factory.Create<string>(this, (Func<string, Task>)(_ => OnCloseDrawer(false))));
            builder.AddAttribute(147, "Class", "mr-2");
            builder.AddAttribute(148, "Variant", Variant.Filled);
            builder.AddAttribute(149, "Color", Color.Error);
            builder.AddAttribute(150, "Text", "CANCEL");
            builder.CloseComponent();

            builder.CloseElement();

            builder.OpenComponent<LoadingButton>(152);
            builder.AddAttribute(153, "ButtonType", ButtonType.Button);
            // The draft button passes true, which marks the record as a draft, puts the text into
            // AuditorDraft, sets the waiting flags the other way round and includes the draft flag
            // in every storage path.
            builder.AddAttribute(154, "OnClick", EventCallback.Factory.Create<string>(this, (Func<Task>)(() => OnSubmit(true))));
            builder.AddAttribute(155, "Class", "mr-2");
            builder.AddAttribute(156, "Variant", Variant.Outlined);
            builder.AddAttribute(157, "Color", Color.Success);
            builder.AddAttribute(158, "Text", "SAVE AS DRAFT");
            builder.AddAttribute(159, "LoadingText", "Saving");
            builder.CloseComponent();

            builder.CloseElement();
        }

        /// <summary>
        /// Receives the files the uploader still holds after a chip is removed, and drops every
        /// held DTO whose file name is not among them.
        /// </summary>
        private void FilesRemove(List<IBrowserFile> files)
        {
            Files.RemoveAll(f => !files.Any(x => x.Name == f.FileName));
        }

        /// <summary>
        /// Handles a new file selection. A non-empty batch is first checked as a whole against the
        /// allowed types and size limits, then each file is read to a byte array and held in Files.
        /// An empty batch clears Files.
        /// </summary>
        private async void UploadFiles(List<IBrowserFile> files)
        {
            if (files.Count() > 0)
            {
                try
                {
                    // Validation runs before any bytes are read, so a batch that fails validation
                    // adds nothing to Files.
                    FileValidator.Validate(files, 25, AttachmentContentTypes, 10d);
                    var batch = new List<FileStreamDto>();
                    foreach (var file in files)
                    {
                        var b = await file.GetFileBytes();
                        batch.Add(new FileStreamDto
                        {
                            FileName = file.Name,
                            FileSize = file.Size,
                            ContentType = file.ContentType,
                            Data = b
                        });
                    }
                    Files.AddRange(batch);
                }
                catch
                {
                    // Any exception, from validation or from reading bytes, shows the size message
                    // and asks the uploader to remove the batch from its list.
                    Toaster.Add("For the files, please upload files that does not exceed 10MB.", Severity.Normal);
                    fileUpload.Clear(files);
                }
            }
            else
            {
                Files = new List<FileStreamDto>();
            }
        }

        /// <summary>
        /// Works in three stages: upload the held files, build the record, and send the create
        /// command. All uploaded files share one messageId, which appears in each storage path and
        /// also becomes the Id of the message that holds their URIs.
        /// </summary>
        private async Task OnSubmit(bool isDraft = false)
        {
            var snapshots = new List<BlobVersioned>();
            try
            {
                var messageId = Guid.NewGuid().ToString();
                var files = new List<string>();
                // With no files held, uploading is skipped and the message is sent with an empty
                // attachment list.
                if (Files != null && Files.Count > 0)
                {
                    try
                    {
                        // The project Id is the first part of every storage path, so a missing Id
                        // stops the upload before any file is written.
                        if (string.IsNullOrEmpty(CreditClaim.Project.Id))
                            throw new Exception("CreditClaim.Project.Id is null or empty");

                        foreach (var file in Files)
                        {
                            // The path is built from project, period, communication Id, message Id
                            // and file name, plus the draft flag. The communication Id is the one
                            // Prepare generated, so all files of one conversation are grouped
                            // under it.
                            var path = FilePathConstructor.GetAuditorCommunicationPath(CreditClaim.Project.Id,
                                CreditClaim.ProjectPeriodId, communicationFormModel.Id, messageId, file.FileName,
                                isDraft);

                            var saveResponse =
                                await Mediatr.Send(new SaveWithSnapshotFileStreamDtoRequestCommand
                                { FileDto = file, Path = path });
                            // A failed save is turned into an exception, so the first failing file
                            // stops the loop; files already saved before it stay in storage.
                            if (!saveResponse.Data.IsSuccess)
                                throw new Exception(saveResponse.Data.Message);

                            files.Add(saveResponse.Data.File.Uri);
                            snapshots.Add(saveResponse.Data.File);
                        }
                    }
                    catch (Exception e)
                    {
                        // After any upload failure the held files are kept and the method
                        // returns early, so the drawer stays open, OnChange is not raised and no
                        // record is created.
                        Console.WriteLine(e.Message);
                        Toaster.Add("Failed to save the report file.", Severity.Error);
                        return;
                    }
                }

                // The record takes its Id from the form model, which is the same Id used in the
                // file paths above.
                AuditorCommunication.Id = communicationFormModel.Id;
                AuditorCommunication.Type = communicationFormModel.Type;
                AuditorCommunication.Classification = communicationFormModel.Classification;
                // Sets the waiting flags: a draft waits on the auditor to finish it, while a sent
                // communication waits on the program manager to answer.
                if (isDraft)
                {
                    AuditorCommunication.WaitingForAuditor = true;
                    AuditorCommunication.WaitingForProgramManager = false;
                }
                else
                {
                    AuditorCommunication.WaitingForAuditor = false;
                    AuditorCommunication.WaitingForProgramManager = true;
                }

                AuditorCommunication.IsDraft = isDraft;
                AuditorCommunication.ProgramManager = CreditClaim.Project.ProgramManager;
                // Copies only contact fields from the Auditor parameter into a UserShort.
                AuditorCommunication.Auditor = new UserShort
                {
                    Id = Auditor.Id,
                    Name = Auditor.Name,
                    Email = Auditor.Email,
                    Phone = Auditor.Phone
                };
                AuditorCommunication.Claim = new CreditClaimShort() { Id = CreditClaim.Id, ReadableId = CreditClaim.ReadableId };
                // The message's SentAt is converted from local time DateTime.Now, while the
                // draft's LastEdited below uses DateTime.UtcNow.
                AuditorCommunication.Messages.Add(new Zaldetor.Model.CreditClaims.Communication.Message
                {
                    Id = messageId,
                    SentAt = DateTime.Now.ToUnixTimestamp(),
                    FromId = Auditor.Id,
                    ToId = !string.IsNullOrEmpty(CreditClaim.Project.ProgramManager.Id)
                        ? CreditClaim.Project.ProgramManager.Id : string.Empty,
                    Text = communicationFormModel.Message,
                    Attachements = files
                });

                // For a draft, the text and attachment URIs move into AuditorDraft, and Messages
                // is replaced with an empty list. The message added just above is therefore
                // dropped, and a draft carries no sent messages.
                if (isDraft)
                {
                    AuditorCommunication.AuditorDraft.LastEdited = DateTime.UtcNow.ToUnixTimestamp();
                    AuditorCommunication.AuditorDraft.Message = communicationFormModel.Message;
                    AuditorCommunication.AuditorDraft.Attachements = files;
                    AuditorCommunication.Messages = new List<Zaldetor.Model.CreditClaims.Communication.Message>();
                }

                // The create command is sent for both drafts and sent communications; an
                // unsuccessful response is thrown so it reaches the catch below and is shown with
                // its message.
                var createResponse =
                        await Mediatr.Send(new CreateAuditorCommunicationRequestCommnad { Communication = AuditorCommunication });
                if (createResponse.Data.IsSuccess)
                {
                    Toaster.Add("Communication was succesfully created!", Severity.Success);
                }
                else
                {
                    throw new Exception(createResponse.Data.Message);
                }
            }
            catch (Exception e)
            {
                // Errors from building the record or from the create step end up here. Execution
                // then falls through, so the drawer is still closed and OnChange is still raised
                // after this toast.
                Toaster.Add("Failed to create communication. Error message: " + e.Message, Severity.Error);
            }
            await OnCloseDrawer(false);
            await OnChange.InvokeAsync(AuditorCommunication);
        }

        /// <summary>
        /// Must run before the drawer is opened. It sets the back title and claim and replaces the
        /// record, form model and held files, so no state from an earlier conversation carries
        /// over. It also generates the communication Id used in storage paths and as the record Id.
        /// </summary>
        public void Prepare(CreditClaim creditClaim, string backTitle)
        {
            BackTitle = backTitle;
            CreditClaim = creditClaim;
            AuditorCommunication = new AuditorCommunication();
            communicationFormModel = new CommunicationFormModel();
            communicationFormModel.Id = Guid.NewGuid().ToString();
            Files = new List<FileStreamDto>();
            // Prepare is called from outside the component's own event handling, so
            // StateHasChanged is needed for the new title and empty form to render.
            StateHasChanged();
        }

        /// <summary>
        /// The close argument becomes the new Open value, so passing false hides the drawer.
        /// OpenChanged then passes the value to the parent so a two-way binding stays in step.
        /// </summary>
        private async Task OnCloseDrawer(bool close)
        {
            Open = close;
            await OpenChanged.InvokeAsync(Open);
        }

        /// <summary>
        /// Read by the Classification select on each render; CommunicationChanged is the only place
        /// that changes it.
        /// </summary>
        bool disableCommunications = false;
        /// <summary>
        /// Stores the chosen type. "communication" empties and locks Classification; any other
        /// value, including null when the select is cleared, unlocks it but keeps any value already
        /// chosen.
        /// </summary>
        private void CommunicationChanged(string arg)
        {
            communicationFormModel.Type = arg;
            if(arg == "communication")
            {
                communicationFormModel.Classification = string.Empty;
                disableCommunications = true;
            }
            else
            {
                disableCommunications=false;
            }
        }
    }
}

/*
 * Runs a drawer for one claim communication thread. The parent calls Prepare to load the
 * communication, the claim and the form model. Upload events then fill the in-memory Files list
 * with validated file bytes. Each action stores every pending file through the mediator at a path
 * built from the claim's project, period and form id, collects the returned URIs, and writes them
 * into a draft or a new message before sending an edit or send command. Afterwards Files is
 * cleared, the drawer closes through OpenChanged and OnChange receives the communication, but an
 * attachment failure returns early and skips the close and the notification.
 */
using Zaldetor.CosmosDB.Extensions;
using Zaldetor.Model.CreditClaims;
using Zaldetor.Model.CreditClaims.Communication;
using Zaldetor.Model.Users;
using Zaldetor.Web.UI.Commons.Client.Commands;
using Zaldetor.Web.UI.Commons.Client.Helpers;
using Zaldetor.Web.UI.Commons.Client.Input;
using Zaldetor.Web.UI.Commons.Client.Shared.Misc.BackDrawer;
using Zaldetor.Web.UI.Commons.Client.Validation;
using Zaldetor.Web.UI.Shared.Model;
using MediatR;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using MudBlazor;

namespace Zaldetor.Web.UI.Commons.Client.Models.Communication;

public class AuditorCommunicationBase : BaseDrawerComponent
{
    /// <summary>
    /// Used here to clear the picked files from the upload control when validation or reading
    /// fails.
    /// </summary>
    protected FileUpload fileUpload = new();

    /// <summary>
    /// Pending attachments held in memory with their bytes until an action stores them. Every
    /// action resets the list afterwards; an attachment-save failure keeps it for the retry.
    /// </summary>
    protected List<FileStreamDto> Files { get; set; } = new();

    /// <summary>
    /// True when the type is "communication", which also blanks the classification. False for any
    /// other type or an empty one.
    /// </summary>
    protected bool disableCommunications;

    [Inject]
    public ISnackbar Toaster { get; set; }
    [Inject]
    public IMediator Mediatr { get; set; }

    [CascadingParameter] 
    protected User UserProfile { get; private set; }

    [Parameter]
    public bool Open { get; set; }

    [Parameter]
    public EventCallback<bool> OpenChanged { get; set; }
    
    [Parameter]
    public EventCallback<AuditorCommunication> OnChange { get; set; }

    /// <summary>
    /// Reset by OnCloseDrawerDraft so the delete popover does not stay open across closes.
    /// </summary>
    protected bool isOpenPopoverDelete;

    protected bool isOpenSend = true;

    protected bool IsLoading { get; set; }

    /// <summary>
    /// The thread object that every action mutates in place and sends whole in its edit or send
    /// command. Prepare and HandleCommunication replace it.
    /// </summary>
    protected AuditorCommunication AuditorCommunication { get; set; } = new();

    /// <summary>
    /// Built from the communication in Prepare. Its Id is the folder part of every attachment path.
    /// </summary>
    protected CommunicationFormModel formModel = new();

    protected CreditClaim CreditClaim { get; set; }

    /// <summary>
    /// An empty list replaces Files with a new empty list, dropping all pending files. A non-empty
    /// list is validated as a batch and then each file's bytes are appended, so repeated uploads
    /// accumulate. If validation or reading throws, a toast shows and the upload control is
    /// cleared, and no file of the failed batch is added to Files. Being async void, the
    /// caller cannot await the reads.
    /// </summary>
    protected async void UploadFiles(List<IBrowserFile> files)
    {
        if (files.Count > 0)
        {
            try
            {
                // The whole batch is validated before any bytes are read, so a rejected batch adds
                // nothing to Files.
                FileValidator.Validate(
                    files, 
                    25, 
                    new[] { 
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
                    }, 
                    10
                );
                
                var batch = new List<FileStreamDto>();
                foreach (var file in files)
                {
                    var data = await FileHelper.GetFileBytes(file);
                    batch.Add(new FileStreamDto
                    {
                        FileName = file.Name,
                        FileSize = file.Size,
                        ContentType = file.ContentType,
                        Data = data
                    });
                }
                Files.AddRange(batch);
            }
            catch
            {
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
    /// Receives the files the uploader still holds after a chip is removed, and drops every
    /// pending file whose name is not among them.
    /// </summary>
    protected void FilesRemove(List<IBrowserFile> files)
    {
        Files.RemoveAll(f => !files.Any(x => x.Name == f.FileName));
    }

    /// <summary>
    /// Must run before any action, because CreditClaim and formModel.Id feed the storage paths.
    /// CommunicationChanged then applies the type rules to the fresh form model, and
    /// StateHasChanged asks for a re-render so the new values show.
    /// </summary>
    public void Prepare(AuditorCommunication auditorCommunication, CreditClaim creditClaim, string backTitle)
    {
        BackTitle = backTitle;
        AuditorCommunication = auditorCommunication;
        formModel = new CommunicationFormModel(AuditorCommunication);
        CreditClaim = creditClaim;

        CommunicationChanged(auditorCommunication.Type);

        StateHasChanged();
    }

    /// <summary>
    /// An empty argument only re-enables the fields and leaves formModel.Type unchanged. For
    /// example, Prepare with Type "communication" sets Classification to "" and sets
    /// disableCommunications to true.
    /// </summary>
    protected void CommunicationChanged(string arg)
    {
        if (string.IsNullOrEmpty(arg))
        {
            disableCommunications = false;
            return;
        }
        formModel.Type = arg;

        if (arg == "communication")
        {
            formModel.Classification = string.Empty;
            disableCommunications = true;
        }
        else
        {
            disableCommunications = false;
        }
    }

    /// <summary>
    /// Raising OpenChanged lets a parent that binds Open see the new state. The actions call this
    /// with false to close the drawer.
    /// </summary>
    protected async Task OnCloseDrawer(bool close)
    {
        Open = close;
        await OpenChanged.InvokeAsync(Open);
    }

    /// <summary>
    /// Stores pending files under the draft flag, using Guid.Empty as the message id, so each draft
    /// save writes into the same folder for this communication. It then replaces the chosen side's
    /// draft attachment list with the new URIs. Saving with no pending files therefore leaves that
    /// list empty.
    /// </summary>
    protected async Task SaveAsDraft(bool isAuditor = true)
    {
        try
        {
            var files = new List<string>();

            if (Files != null && Files.Count > 0)
            {
                try
                {
                    // Checked before any storage call so that no path is built without a project
                    // id. A null claim or project also throws here and lands in the inner catch.
                    if(string.IsNullOrEmpty(CreditClaim.Project.Id)) 
                        throw new Exception("CreditClaim.Project.Id is null");

                    foreach (var file in Files)
                    {
                        var path = FilePathConstructor.GetAuditorCommunicationPath(
                            CreditClaim.Project.Id,
                            CreditClaim.ProjectPeriodId,
                            formModel.Id,
                            Guid.Empty.ToString(),
                            file.FileName,
                            true
                        );

                        var command = new SaveWithSnapshotFileStreamDtoRequestCommand
                        {
                            FileDto = file,
                            Path = path
                        };

                        // Files are stored one at a time. The first failure throws to the inner
                        // catch, which clears Files, shows a toast and returns without closing the
                        // drawer or raising OnChange.
                        var filesSaveResult = await Mediatr.Send(command);
                        if (!filesSaveResult.Data.IsSuccess) throw new Exception(filesSaveResult.Data.Message);

                        files.Add(filesSaveResult.Data.File.Uri);
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                    Toaster.Add("Failed to save the attach file.", Severity.Error);
                    return;
                }
            }

            // isAuditor chooses whether the auditor's draft or the program manager's draft
            // receives the text, the timestamp and the URIs.
            if (isAuditor)
            {
                AuditorCommunication.AuditorDraft.Message = formModel.Message;
                AuditorCommunication.AuditorDraft.LastEdited = DateTime.UtcNow.ToUnixTimestamp();
                AuditorCommunication.AuditorDraft.Attachements = files;
            } else
            {
                AuditorCommunication.PmDraft.Message = formModel.Message;
                AuditorCommunication.PmDraft.LastEdited = DateTime.UtcNow.ToUnixTimestamp();
                AuditorCommunication.PmDraft.Attachements = files;
            }

            // A failed result is rethrown to the outer catch so its message reaches the error
            // toast. The method then still clears Files, closes the drawer and raises OnChange.
            var result = await Mediatr.Send(new EditAuditorCommunicationRequestCommand
            {
                Communication = AuditorCommunication
            });

            if (result.Data.IsSuccess)
            {
                Toaster.Add($"{AuditorCommunication.Type.UppercaseFirstChar()} was succesfully saved as draft!", Severity.Success);
            }else
            {
                throw new Exception(result.Data.Message);
            }
        }
        catch (Exception ex)
        {
            Toaster.Add($"Failed to save as draft {AuditorCommunication.Type}. Error message: {ex.Message}", Severity.Error);
        }

        Files = new List<FileStreamDto>();

        await OnCloseDrawer(false);
        await OnChange.InvokeAsync(AuditorCommunication);
    }

    /// <summary>
    /// Posts a new message. A fresh GUID is both the message id and part of each attachment path,
    /// and the draft flag is false, so each message's files get their own folder.
    /// </summary>
    protected async Task OnSubmit(bool isAuditor = true)
    {
        var snapshots = new List<BlobVersioned>();

        try
        {
            var messageId = Guid.NewGuid().ToString();
            var files = new List<string>();

            if (Files != null && Files.Count > 0)
            {
                try
                {
                    if (string.IsNullOrEmpty(CreditClaim.Project.Id))
                        throw new Exception("CreditClaim.Project.Id is null");

                    foreach (var file in Files)
                    {
                        var path = FilePathConstructor.GetAuditorCommunicationPath(
                            CreditClaim.Project.Id,
                            CreditClaim.ProjectPeriodId,
                            formModel.Id,
                            messageId,
                            file.FileName,
                            false
                        );

                        var command = new SaveWithSnapshotFileStreamDtoRequestCommand
                        {
                            FileDto = file,
                            Path = path
                        };

                        var filesSaveResult = await Mediatr.Send(command);
                        if (!filesSaveResult.Data.IsSuccess) throw new Exception(filesSaveResult.Data.Message);

                        files.Add(filesSaveResult.Data.File.Uri);
                        snapshots.Add(filesSaveResult.Data.File);
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                    Toaster.Add("Failed to save the attach file.", Severity.Error);
                    return;
                }
            }

            // The sender is the cascaded user. The recipient is the auditor's id, or an empty
            // string when the auditor has no id.
            AuditorCommunication.Messages.Add(new Model.CreditClaims.Communication.Message
            {
                Id = messageId,
                FromId = UserProfile.Id,
                SentAt = DateTime.Now.ToUnixTimestamp(),
                ToId = !string.IsNullOrEmpty(AuditorCommunication.Auditor.Id) ? AuditorCommunication.Auditor.Id : string.Empty,
                Text = formModel.Message,
                Attachements = files
            });

            // Hands the turn to the other side. A message from the auditor sets waiting for the
            // program manager, and a message from the program manager sets waiting for the
            // auditor.
            if (isAuditor) {
                AuditorCommunication.WaitingForAuditor = false;
                AuditorCommunication.WaitingForProgramManager = true;
            }
            else
            {
                AuditorCommunication.WaitingForAuditor = true;
                AuditorCommunication.WaitingForProgramManager = false;
            }

            // The message and the flag changes are saved together in one edit command. A failure
            // is rethrown so its message reaches the error toast.
            var sendResult = await Mediatr.Send(new EditAuditorCommunicationRequestCommand
            {
                Communication = AuditorCommunication
            });

            if (sendResult.Data.IsSuccess)
            {
                Toaster.Add($"{AuditorCommunication.Type.UppercaseFirstChar()} was succesfully updated!", Severity.Success);
                
            } else
            {
                throw new Exception(sendResult.Data.Message);
            }
        }
        catch (Exception ex)
        {
            Toaster.Add($"Failed to update {AuditorCommunication.Type}. Error message: {ex.Message}", Severity.Error);
        }
        Files = new List<FileStreamDto>();

        await OnCloseDrawer(false);
        await OnChange.InvokeAsync(AuditorCommunication);
    }

    /// <summary>
    /// Unlike SaveAsDraft, this puts a new GUID in each path and appends the new URIs to the
    /// existing draft attachments instead of replacing them. For example, a draft with 2
    /// attachments plus 1 pending file ends with 3. It also copies Type and Classification from the
    /// form.
    /// </summary>
    protected async Task UpdateDraft(bool isAuditor = true)
    {
        var snapshots = new List<BlobVersioned>();

        try
        {
            var messageId = Guid.NewGuid().ToString();
            var files = new List<string>();

            if (Files != null && Files.Count > 0)
            {
                try
                {
                    if (string.IsNullOrEmpty(CreditClaim.Project.Id)) 
                        throw new Exception("CreditClaim.Project.Id is null or empty");

                    foreach (var file in Files)
                    {
                        var path = FilePathConstructor.GetAuditorCommunicationPath(
                            CreditClaim.Project.Id,
                            CreditClaim.ProjectPeriodId,
                            formModel.Id,
                            messageId,
                            file.FileName,
                            true
                        );

                        var command = new SaveWithSnapshotFileStreamDtoRequestCommand
                        {
                            FileDto = file,
                            Path = path
                        };

                        var filesSaveResult = await Mediatr.Send(command);
                        if (!filesSaveResult.Data.IsSuccess) throw new Exception(filesSaveResult.Data.Message);

                        files.Add(filesSaveResult.Data.File.Uri);
                        snapshots.Add(filesSaveResult.Data.File);
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                    Toaster.Add("Failed to save the report file.", Severity.Error);
                    return;
                }
            }

            // Copied from the form so that type and classification edits made in the drawer are
            // saved with the draft.
            AuditorCommunication.Type = formModel.Type;
            AuditorCommunication.Classification = formModel.Classification;
            
            if (isAuditor)
            {
                AuditorCommunication.AuditorDraft.LastEdited = DateTime.UtcNow.ToUnixTimestamp();
                AuditorCommunication.AuditorDraft.Message = formModel.Message;
                AuditorCommunication.AuditorDraft.Attachements.AddRange(files);
            }
            else
            {
                AuditorCommunication.PmDraft.LastEdited = DateTime.UtcNow.ToUnixTimestamp();
                AuditorCommunication.PmDraft.Message = formModel.Message;
                AuditorCommunication.PmDraft.Attachements.AddRange(files);
            }

            var result = await Mediatr.Send(new EditAuditorCommunicationRequestCommand
            {
                Communication = AuditorCommunication
            });

            if (result.Data.IsSuccess)
            {
                Toaster.Add($"{AuditorCommunication.Type.UppercaseFirstChar()} draft was succesfully updated!", Severity.Success);
            }
            else
            {
                throw new Exception(result.Data.Message);
            }
        }
        catch (Exception ex)
        {
            Toaster.Add($"Failed to update {AuditorCommunication.Type} draft. Error message: {ex.Message}", Severity.Error);
        }

        Files = new List<FileStreamDto>();

        await OnCloseDrawer(false);
        await OnChange.InvokeAsync(AuditorCommunication);
    }

    /// <summary>
    /// Closes the delete popover as well before it raises OpenChanged.
    /// </summary>
    protected async Task OnCloseDrawerDraft(bool close)
    {
        if (isOpenPopoverDelete) isOpenPopoverDelete = false;
        Open = close;
        await OpenChanged.InvokeAsync(Open);
    }

    /// <summary>
    /// Deletes the thread by its id and its claim id. It only shows a toast and neither closes the
    /// drawer nor raises OnChange.
    /// </summary>
    protected async Task DeleteCommunication()
    {
        var result = await Mediatr.Send(new DeleteCommunicationRequestCommand
        {
            Id = AuditorCommunication.Id,
            ClaimId = AuditorCommunication.Claim.Id
        });
        
        if (!result.Data.IsSuccess)
        {
            Toaster.Add("Failed to delete auditor communication. Please, try again later.", Severity.Error);
        }
        else
        {
            Toaster.Add("Communication was successfully deleted.", Severity.Success);
        }
    }

    /// <summary>
    /// Deletes the chosen side's draft attachment blobs before resetting the draft, because the
    /// draft's URI list is what names them here and a reset first would lose it. If the delete
    /// fails, it returns with the draft unchanged. Neither path closes the drawer or raises
    /// OnChange.
    /// </summary>
    protected async Task CancelCommunication(bool isAuditor = true)
    {
        var attacments = isAuditor
            ? AuditorCommunication.AuditorDraft.Attachements
            : AuditorCommunication.PmDraft.Attachements;

        var deleteResult = await Mediatr.Send(new DeleteBlobsRequestCommand
        {
            Blobs = attacments
        });
        if (!deleteResult.Data.IsSuccess)
        {
            Toaster.Add($"Failed to delete auditor {AuditorCommunication.Type} attachements. Please, try again later.", Severity.Error);
            return;
        }

        // Replaces the draft with a new empty one, which is then saved through the edit command.
        if (isAuditor) AuditorCommunication.AuditorDraft = new();
        else AuditorCommunication.PmDraft = new();

        var result = await Mediatr.Send(new EditAuditorCommunicationRequestCommand
        {
            Communication = AuditorCommunication
        });
        if (!result.Data.IsSuccess)
        {
            Toaster.Add($"Failed to cancel auditor {AuditorCommunication.Type}. Please, try again later.", Severity.Error);
        }
        else
        {
            Toaster.Add($"{AuditorCommunication.Type.UppercaseFirstChar()} draft was successfully canceled.", Severity.Success);
        }
    }

    /// <summary>
    /// Sends the chosen side's draft. Each flag overwrites the stored one only when given. For
    /// example, (true, null) sets WaitingForAuditor to true and keeps WaitingForProgramManager.
    /// Pending files go to the Guid.Empty draft folder and are appended to the draft before
    /// SendAuditorCommunicationRequestCommand receives the communication and isAuditor.
    /// </summary>
    protected async Task OnSubmitCommunication(bool? waitingForAuditor = null, bool? waitingForProgramManager = null, bool isAuditor = true)
    {
        try { 
            var files = new List<string>();

            if (Files != null && Files.Count > 0)
            {
                try
                {
                    if (string.IsNullOrEmpty(CreditClaim.Project.Id))
                        throw new Exception("CreditClaim.Project.Id is null or empty");

                    foreach (var file in Files)
                    {
                        var path = FilePathConstructor.GetAuditorCommunicationPath(
                            CreditClaim.Project.Id,
                            CreditClaim.ProjectPeriodId,
                            formModel.Id,
                            Guid.Empty.ToString(),
                            file.FileName,
                            true
                        );

                        var command = new SaveWithSnapshotFileStreamDtoRequestCommand
                        {
                            FileDto = file,
                            Path = path
                        };

                        var filesSaveResult = await Mediatr.Send(command);
                        if (!filesSaveResult.Data.IsSuccess) throw new Exception(filesSaveResult.Data.Message);

                        files.Add(filesSaveResult.Data.File.Uri);
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                    Toaster.Add("Failed to save the attach file.", Severity.Error);
                    return;
                }
            }

            // A null argument leaves the matching waiting flag as it is stored.
            if (waitingForAuditor.HasValue) AuditorCommunication.WaitingForAuditor = waitingForAuditor.Value;
            if (waitingForProgramManager.HasValue) AuditorCommunication.WaitingForProgramManager = waitingForProgramManager.Value;

            AuditorCommunication.Type = formModel.Type;
            AuditorCommunication.Classification = formModel.Classification;

            if (isAuditor)
            {
                AuditorCommunication.AuditorDraft.LastEdited = DateTime.UtcNow.ToUnixTimestamp();
                AuditorCommunication.AuditorDraft.Message = formModel.Message;
                AuditorCommunication.AuditorDraft.Attachements.AddRange(files);
            }
            else
            {
                AuditorCommunication.PmDraft.LastEdited = DateTime.UtcNow.ToUnixTimestamp();
                AuditorCommunication.PmDraft.Message = formModel.Message;
                AuditorCommunication.PmDraft.Attachements.AddRange(files);
            }

            var result = await Mediatr.Send(new SendAuditorCommunicationRequestCommand()
            {
                Communication = AuditorCommunication,
                IsAuditor = isAuditor,
            });

            if (result.Data.IsSuccess)
            {
                Toaster.Add($"{AuditorCommunication.Type.UppercaseFirstChar()} draft was succesfully sent!", Severity.Success);
            }
            else
            {
                throw new Exception(result.Data.Message);
            }
        }
        catch (Exception ex)
        {
            Toaster.Add($"Failed to send {AuditorCommunication.Type} draft. Error message: {ex.Message}", Severity.Error);
        }

        Files = new List<FileStreamDto>();

        await OnCloseDrawer(false);
        await OnChange.InvokeAsync(AuditorCommunication);
    }

    /// <summary>
    /// Adopts a communication passed in, re-renders and forwards it to the parent through OnChange.
    /// formModel is not rebuilt here.
    /// </summary>
    protected async Task HandleCommunication(AuditorCommunication communication)
    {
        AuditorCommunication = communication;
        StateHasChanged();
        await OnChange.InvokeAsync(AuditorCommunication);
    }
}

/*
 * Code-behind for a Blazor form that takes a project area's ownership and permission documents.
 * Each upload handler validates the chosen files and stores the first one on the bound model, or
 * clears that model file when the list is empty. A rejected upload shows a toast and clears its
 * own upload component. Download and reported-area actions only forward to callbacks supplied by
 * the parent, and ClearFiles resets both upload components.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using MudBlazor;
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Model;
using Zaldetor.Web.UI.Commons.Client.Input;
using Zaldetor.Web.UI.Commons.Client.Validation;
using Zaldetor.CosmosDB.Extensions;

namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN
{
    public partial class ProjectAreaOwnershipFieldForm
    {
        [Parameter]
        public EventCallback OnDownloadProjectAreaOwnershipDocument { get; set; }

        [Parameter]
        public EventCallback OnDownloadProjectAreaPermissionDocument { get; set; }

        [Parameter]
        public EventCallback FormChanged { get; set; }

        [Parameter]
        public EventCallback OnReportedAreaChanged { get; set; }

        [Inject]
        private ISnackbar Toaster { get; set; }

        [Parameter]
        public bool IsEditable { get; set; } = true;

        [Parameter]
        public ProjectAreaFieldFormModel ProjectAreaFieldFormInput { get; set; } = new ProjectAreaFieldFormModel();

        [Parameter]
        public int? Index { get; set; }

        /// <summary>
        /// fileUploadOwnership backs the ownership input and fileUpload the permission input, so
        /// each failure path clears only its own component.
        /// </summary>
        private FileUpload fileUploadOwnership = new FileUpload();
        private FileUpload fileUpload = new FileUpload();
        /// <summary>
        /// Being async void, this handler cannot be awaited, so FormChanged may still be running
        /// after the caller returns.
        /// </summary>
        private async void OnInputFileChangedOwnershipDocument(List<IBrowserFile> files)
        {

            if (files.Count() > 0)
            {
                try
                {
                    // Any exception from the validator counts as a rejection; the arguments allow
                    // one file with the PDF content type, and the message states the limit as
                    // 10MB.
                    FileValidator.Validate(files, 1, new string[] { "application/pdf" }, 10);
                }
                catch
                {
                    Toaster.Add("For the ownership documents file, please upload a single .pdf file that does not exceed 10MB.");
                    fileUploadOwnership.Clear(files);
                    return;
                }

                // Validation allowed only one file, so the first entry is the whole upload.
                ProjectAreaFieldFormInput.OwnershipDocumentsFile = files[0];
                await FormChanged.InvokeAsync();
            }
            else
            {
                // An empty list clears the stored file without raising FormChanged.
                ProjectAreaFieldFormInput.OwnershipDocumentsFile = null;
            }

        }

        private async void OnInputFileChangedPermissionDocument(List<IBrowserFile> files)
        {

            if (files.Count() > 0)
            {
                try
                {
                    FileValidator.Validate(files, 1, new string[] { "application/pdf" }, 10);
                }
                catch
                {
                    Toaster.Add("For the permission documents file, please upload a single .pdf file that does not exceed 10MB.");
                    fileUpload.Clear(files);
                    return;
                }

                ProjectAreaFieldFormInput.PermissionDocumentsFile = files[0];
                await FormChanged.InvokeAsync();
            }
            else
            {
                ProjectAreaFieldFormInput.PermissionDocumentsFile = null;
            }

        }

        private async Task OnDownloadOwnershipDocument()
        {
            await OnDownloadProjectAreaOwnershipDocument.InvokeAsync();
        }

        /// <summary>
        /// Only the upload components are reset; the model's file properties keep their values.
        /// </summary>
        public void ClearFiles()
        {
            fileUpload.Clear();
            fileUploadOwnership.Clear();
        }

        private async Task OnDownloadPermissionDocument()
        {
            await OnDownloadProjectAreaPermissionDocument.InvokeAsync();
        }

        private async Task OnReportedAreaChange()
        {
            await OnReportedAreaChanged.InvokeAsync();
        }

    }

}

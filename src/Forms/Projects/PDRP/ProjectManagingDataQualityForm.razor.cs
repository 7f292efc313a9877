/*
 * Code-behind for a Blazor form that takes a records archive upload, answers per-question record
 * flags and forwards download requests to the parent. UploadReport checks incoming files and, on
 * success, stores the first file and a UTC upload timestamp on the bound model, which the parent
 * supplies or which defaults to an empty model. The fileUpload field is the state shared between
 * the upload handler and the upload component.
 */
using Zaldetor.CosmosDB.Extensions;
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PDRP.Model;
using Zaldetor.Web.UI.Commons.Client.Input;
using Zaldetor.Web.UI.Commons.Client.Shared.Misc;
using Zaldetor.Web.UI.Commons.Client.Validation;
using FluentValidation;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using MudBlazor;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.PDRP
{
    public partial class ProjectManagingDataQualityForm
    {
        [Inject]
        ISnackbar Toaster { get; set; }

        [Parameter]
        public required Func<string, Task> DownloadRecords { get; set; }

        [Parameter]
        public bool IsEditable { get; set; } = true;

        [Parameter]
        public ProjectManagingDataQualityFormModel ProjectManagingDataQualityInput { get; set; } = new ProjectManagingDataQualityFormModel();

        private void UploadReport(List<IBrowserFile> files)
        {
            // An empty list clears the stored file but keeps the earlier RecordsUploadedAt.
            if (files.Count() > 0)
            {
                try
                {
                    FileValidator.Validate(files, 1,
                        new[] { "application/zip", "application/octet-stream", "application/x-zip-compressed", "multipart/x-zip" }, 100);
                    // Keeps only the entry whose name matches the accepted file, dropping earlier
                    // picks.
                    fileUpload.FileNames.RemoveAll(f => f != files[0].Name);
                }
                catch
                {
                    Toaster.Add("For the records, please upload a single .zip file that does not exceed 100MB.", MudBlazor.Severity.Normal);
                    fileUpload.Clear(files);
                    return;
                }
                ProjectManagingDataQualityInput.RecordsFile = files[0];
                ProjectManagingDataQualityInput.RecordsUploadedAt = DateTime.UtcNow.ToUnixTimestamp();
            }
            else
            {
                ProjectManagingDataQualityInput.RecordsFile = null;
            }
        }

        private async Task Download(string url)
        {
            // Downloads are skipped when no callback is bound.
            if (DownloadRecords != null)
            {
                await DownloadRecords(url);
            }
        }

        private async Task RecordProvidedChanged(ProjectManagingDataQualityQuestionFormModel question, bool changeArg)
        {
           // Runs synchronously despite the async signature.
           question.RecordProvided = changeArg;
        }

        private ProjectManagingDataQualityQuestionFormModel.ProjectManagingDataQualityQuestionFluentValidator formQuestionFluentValidator = new ProjectManagingDataQualityQuestionFormModel.ProjectManagingDataQualityQuestionFluentValidator();

        /// <summary>
        /// Its file name list is trimmed in UploadReport.
        /// </summary>
        private FileUpload fileUpload = new FileUpload();
    }
}

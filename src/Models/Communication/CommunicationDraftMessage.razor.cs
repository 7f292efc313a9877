/*
 * Lets a user download or remove attachments of an auditor communication, sending each request
 * through MediatR and showing a snackbar toast on failure. Removal sends the claim and
 * communication ids with the IsAuditor flag. It then replaces the bound communication with the one
 * the request returns, re-renders, and passes it to the CommunicationChanged callback so the
 * parent can update its copy.
 */
using Microsoft.AspNetCore.Components;
using MudBlazor;
using Zaldetor.Model.CreditClaims.Communication;
using Zaldetor.CosmosDB.Extensions;
using Zaldetor.Web.UI.Shared;
using Zaldetor.Web.UI.Commons.Client.Commands;
using MediatR;
using BlazorDownloadFile;
using Zaldetor.Web.UI.Shared.Responses.Base;

namespace Zaldetor.Web.UI.Commons.Client.Models.Communication
{
    public partial class CommunicationDraftMessage
    {
        [Parameter] public required Func<AuditorCommunication, Task> CommunicationChanged { get; set; }
        [Parameter] public bool ShowAdditional { get; set; } = true;
        [Parameter] public AuditorCommunication AuditorCommunication { get; set; } = new();
        [Parameter] public required bool IsAuditor { get; set; }

        [Inject] private IMediator Mediatr { get; set; }
        [Inject] private ISnackbar Toaster { get; set; }
        [Inject] private IBlazorDownloadFileService DownloadFileService { get; set; }

        protected async Task DownloadFile(string path)
        {
            // Takes the text after the last slash as the file name, so "docs/a.pdf" gives "a.pdf".
            // A path ending in a slash yields an empty name and stops with an error toast before
            // any request is sent.
            var fileName = path.Split("/").LastOrDefault();
            if (string.IsNullOrEmpty(fileName))
            {
                Toaster.Add("Failed to download file. Please, try again later.", Severity.Error);
                return;
            }

            var response = await Mediatr.Send(new GetFileContentRequestCommand { Path = path });
            if (response.Data.IsSuccess)
            {
                await DownloadFileService.DownloadFile(fileName, response.Data.Content, FileMaxSizes.MB80, "application/octet-stream");
            }
            else
            {
                Toaster.Add("Failed to download file. Please, try again later.", Severity.Error);
            }
        }

        protected async Task RemoveFile(string path)
        {
            // This is the same name check as for downloads, but here the name is only used in the
            // toast texts, while the request carries the full path.
            var fileName = path.Split("/").LastOrDefault();
            if (string.IsNullOrEmpty(fileName))
            {
                Toaster.Add("Failed to remove file. Please, try again later.", Severity.Error);
                return;
            }

            var response = await Mediatr.Send(new RemoveCommunicationAttachementRequestCommand 
            { 
                ClaimId = AuditorCommunication.Claim.Id, 
                CommunicationId = AuditorCommunication.Id, 
                Path = path,
                IsAuditor = IsAuditor
            });
            if (response.Data.IsSuccess)
            {
                Toaster.Add($"The \"{fileName}\" has been successfully deleted.", Severity.Success);
                // Adopts the communication returned by the request so later calls use its state,
                // re-renders, and only then hands it to the parent.
                AuditorCommunication = response.Data.Communication;
                StateHasChanged();
                await CommunicationChanged(AuditorCommunication);
            }
            else
            {
                Toaster.Add("Failed to delete file. Please, try again later.", Severity.Error);
            }
        }
    }
}

/*
 * Code-behind for the regulation section: it takes the form model from the parent, checks whatever
 * files the upload control reports, and keeps at most one accepted PDF on the model. A failed
 * check clears both the control and the model's file. Downloads are not done here; the click is
 * handed to the parent's callback.
 */
using Zaldetor.Web.UI.Commons.Client.BrowserTime;
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Model;
using Zaldetor.Web.UI.Commons.Client.Input;
using Zaldetor.Web.UI.Commons.Client.Shared.Misc;
using Zaldetor.Web.UI.Commons.Client.Validation;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using MudBlazor;
using Newtonsoft.Json;


namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN;

public partial class ProjectRegulationForm
{
    [Inject]
    private ISnackbar Toaster { get; set; }

    [Parameter]
    public bool IsEditable { get; set; } = true;

    [Parameter]
    public bool IsRequired { get; set; } = true;

    [Parameter]
    public ProjectRegulationFormModel ProjectRegulationInput { get; set; } = new ProjectRegulationFormModel();

    [Parameter]
    public string Status { get; set; } = string.Empty;

    [Parameter]
    public EventCallback OnDownloadRegulationSummary { get; set; }

    [Parameter]
    public bool ShowEditInfoText { get; set; }

    // Form variables
    FileUpload fileUpload = new FileUpload();

    /// <summary>
    /// Wired to both the add and remove events, so the list is the control's current file set, and
    /// an empty list clears the model's file.
    /// </summary>
    private void OnInputFileChangedOwnershipDocument(List<IBrowserFile> files)
    {
        if (files.Count() > 0)
        {
            try
            {
                // Any exception thrown here, such as for two files or a non-PDF type, counts as a
                // rejection.
                FileValidator.Validate(files, fileCount: 1, fileTypes: new string[] { "application/pdf" }, maxFileSize: 10);  // pdf
            }
            catch
            {
                Toaster.Add(message: $"For the Summary of Environmental Impact Assessment (EIA) file, please upload a single .pdf file that does not exceed 10MB.", severity: Severity.Normal);
                // Clearing the control and the model together keeps them in step, so a rejected
                // file never stays selected.
                fileUpload.Clear(files);
                ProjectRegulationInput.SummaryFile = null;
                return;
            }

            // Taking the first file is enough because validation allows only one.
            ProjectRegulationInput.SummaryFile = files[0];
        }
        else
        {
            ProjectRegulationInput.SummaryFile = null;
        }
    }

    private async Task OnDownloadSummary()
    {
        await OnDownloadRegulationSummary.InvokeAsync();
    }
}

/*
 * Code-behind for a Blazor form that edits a project party's contact details, an optional
 * government-id PDF, and optionally an auditor picked from a searchable list. The country, code
 * and phone setters keep Country and CountryCode in step and then re-render. SearchAuditor fetches
 * auditors through MediatR, caches them in the auditors field, and when the search text equals an
 * entry it stores that entry in auditorName and calls GetAuditor. GetAuditor copies the auditor
 * into the bound model and raises OnAuditorSelected.
 */
using MudBlazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using MediatR;
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Model.Users;
using Zaldetor.CosmosDB.Extensions;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Model;
using Zaldetor.Web.UI.Commons.Client.Commands;
using Zaldetor.Web.UI.Commons.Client.Input;
using Zaldetor.Web.UI.Commons.Client.Validation;
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Constants;
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Model;

namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN;

public partial class ProjectPartyInformationForm : ComponentBase
{
    [Inject]
    private ISnackbar Toaster { get; set; }

    [Inject]
    private IMediator Mediatr { get; set; }

    [Parameter]
    public string Status { get; set; } = string.Empty;

    [Parameter]
    public ProjectPartyLabel Label { get; set; } = new();

    [Parameter]
    public Boolean IsEditable { get; set; } = true;

    [Parameter]
    public Boolean NeedsGovernmentId { get; set; } = true;

    [Parameter]
    public EventCallback OnDownloadGovernmentalId { get; set; }

    [Parameter]
    public Boolean CanBeEmpty { get; set; } = false;

    [Parameter]
    public String CanBeEmptyText { get; set; } = "Currently Not Applicable";

    [Parameter]
    public ProjectPartyInformationFormModel ProjectPartyInformationInput { get; set; } = new();

    // Auditor parameters

    [Parameter]
    public Boolean ShowAuditor { get; set; } = false;

    [Parameter]
    public Boolean IsEditableAuditor { get; set; } = false;

    [Parameter]
    public int? Index { get; set; }

    [Parameter]
    public EventCallback<DropdownOptionViewModel> OnAuditorSelected { get; set; }
    private FileUpload fileUpload = new();
    /// <summary>
    /// Replaced on each successful search; GetAuditor looks auditors up here, so it finds none
    /// until a search has succeeded.
    /// </summary>
    private List<Zaldetor.Model.Users.Auditor> auditors = new();
    /// <summary>
    /// Holds the "Name - Email" entry that exactly matched the last search, or empty.
    /// </summary>
    private String auditorName = "";
    private Country country;
    private PhoneNumber phoneNumber;

    private string GetAuditorText() {
        String auditorType=string.Empty;
        // For example, a title of "Project Auditor" splits into "" and " Auditor", and the last
        // part trimmed gives "Select the Auditor".
        if (Label.Title.Contains("Project")){
            auditorType = (Label.Title.Split("Project").LastOrDefault() ?? string.Empty).TrimStart();
        } else{
            auditorType = Label.Title;
       }
        return $"Select the {auditorType}";
    }

    public void GetCountryCode(String value)
    {
        ProjectPartyInformationInput.Country = value;
        // CountryCode becomes "Country PhoneCode", or empty when the country is not in the list.
        ProjectPartyInformationInput.CountryCode = Countries.CountryList
                                .Where(c => c.Country == value)
                                .Select(kv => $"{kv.Country} {kv.PhoneCode}").FirstOrDefault() ?? String.Empty;

        StateHasChanged();
    }

    public void GetContactPhone(String value)
    {
        ProjectPartyInformationInput.Phone = value;
        
        StateHasChanged();
    }

    public void GetCode(String value)
    {
        ProjectPartyInformationInput.CountryCode = value;
        // Reverses the format built in GetCountryCode: "France +33" splits on "+" into "France "
        // and "33", and the first part trimmed gives Country "France".
        ProjectPartyInformationInput.Country = (value.Split("+").FirstOrDefault() ?? string.Empty).TrimEnd();

        StateHasChanged();
    }
    private void OnFilesChanged(List<IBrowserFile> files)
    {
            if (files.Count() > 0)
            {
                try
                {
                    // Any exception from validation counts as a failed check. The toast is shown,
                    // the picker is cleared, and the method returns before GovernmentId is
                    // touched, so a previously accepted file stays on the model.
                    FileValidator.Validate(
                    files: files,
                    fileCount: 1,
                    fileTypes: new[] { "application/pdf" },
                    maxFileSize: 10);
                }
                catch
                {
                    Toaster.Add("The government id is required and should be a single .pdf file that does not exceed 10MB.");
                    fileUpload.Clear(files);
                    return;
                }

                ProjectPartyInformationInput.GovernmentId = files[0];
            }
            else
            {
                // An empty selection removes any stored file.
                ProjectPartyInformationInput.GovernmentId = null;
            }
        
    }

    public async Task DownloadGovernmentId()
    {
            await OnDownloadGovernmentalId.InvokeAsync();
    }

    public async Task GetAuditor()
    {
        if (String.IsNullOrEmpty(auditorName))
            return;

        // The entry is split on " - ": the first part must equal the auditor's Name and the last
        // part its Email, both compared case-sensitively after trimming.
        var filteredAuditors = auditors.Where(pm => pm.Name == (auditorName.Split(" - ").FirstOrDefault() ?? string.Empty).Trim() && pm.Email == (auditorName.Split(" - ").LastOrDefault() ?? string.Empty).Trim()).FirstOrDefault();

        if (filteredAuditors != null)
        {
            ProjectPartyInformationInput.Name = filteredAuditors.Name;
            ProjectPartyInformationInput.Email = filteredAuditors.Email;

            ProjectPartyInformationInput.CountryCode = filteredAuditors.Phone.GetPhoneCountryCodeWithCountry();
            ProjectPartyInformationInput.Phone = filteredAuditors.Phone.GetPhoneNumerWithoutCountryCode();
            ProjectPartyInformationInput.AddressLine1 = filteredAuditors.Address.Line1;
            ProjectPartyInformationInput.AddressLine2 = filteredAuditors.Address.Line2;
            ProjectPartyInformationInput.City = filteredAuditors.Address.City;
            ProjectPartyInformationInput.State = filteredAuditors.Address.State;
            ProjectPartyInformationInput.Country = filteredAuditors.Address.Country;
            ProjectPartyInformationInput.PostalCode = filteredAuditors.Address.PostalCode;
            
            // Raised only after all model fields are filled. The Key is the auditor's Id and the
            // Text is its Name.
            await OnAuditorSelected.InvokeAsync(new DropdownOptionViewModel()
            {
                Key = filteredAuditors.Id,
                Text = filteredAuditors.Name
            });
        }
    }

    private async Task<IEnumerable<string>> SearchAuditor(string value, CancellationToken token)
    {
        // The full list is fetched again on every search call, and filtering is done locally.
        var response = await Mediatr.Send(new GetAuditorsRequestCommand());

        // On failure no suggestions are returned, and the cached auditors and auditorName are left
        // as they were.
        if (!response.Data.IsSuccess) return new List<string>();

        auditors = response.Data.Users;
        var autidorsNames = auditors.Select(pm => $"{pm.Name} - {pm.Email}").ToArray();
        
        // With no search text, every entry is offered and auditorName is not changed.
        if (string.IsNullOrEmpty(value))
            return autidorsNames;
        // Case-insensitive substring match. For example, "lee" matches "Ann Lee - …".
        var autidorsNameFiltered = autidorsNames.Where(x => x.Contains(value, StringComparison.InvariantCultureIgnoreCase));
        
        // Only an entry equal to the text, ignoring case, selects an auditor. Otherwise
        // auditorName is reset to empty, so GetAuditor does not run.
        auditorName = autidorsNameFiltered.FirstOrDefault(x => x.Equals(value, StringComparison.InvariantCultureIgnoreCase)) ?? string.Empty;
        if (!String.IsNullOrEmpty(auditorName)){
            await GetAuditor();
        }
        return autidorsNameFiltered;
    }

}

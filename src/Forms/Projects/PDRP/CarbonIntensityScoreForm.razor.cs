/*
 * Blazor code-behind for a form that lists the carbon intensity score entries of a project design
 * review plan. Each action sends a MediatR command and reports failures with a snackbar. A user
 * can download an entry's certificate as a PDF, remove it, or open a drawer. A successful removal
 * calls ReloadDataAsync, which fetches the scores again and rebuilds the form model while a
 * loading flag is shown around the request. Opening the drawer first prepares it with the product
 * names that still lack a certificate.
 */
using BlazorDownloadFile;
using Zaldetor.Model.Projects.PDRP;
using Zaldetor.Web.UI.Commons.Client.Commands;
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PDRP.Model;
using Zaldetor.Web.UI.Shared;
using MediatR;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.PDRP;

public partial class CarbonIntensityScoreForm : ComponentBase
{
    [Inject]
    private NavigationManager NavigationManager { get; set; } = null!;

    [Inject]
    private IBlazorDownloadFileService DownloadFileService { get; set; } = null!;

    [Inject]
    private ISnackbar Toaster { get; set; } = null!;

    [Inject]
    private IMediator Mediatr { get; set; } = null!;

    [Parameter]
    public bool IsEditable { get; set; } = true;

    [Parameter]
    public CarbonIntensityScoreFormModel CarbonIntensityScoreInput { get; set; } = new();

    [Parameter]
    public ProjectDesignReviewPlan ProjectDesignReviewPlan { get; set; } = new();

    private bool isLoading = true;
    private CarbonIntensityScoreDrawer CarbonIntensityScoreDrawer = new CarbonIntensityScoreDrawer();
    private bool cisDrawer;

    protected override void OnParametersSet()
    {
        // The first render uses the model passed in as a parameter, so loading ends here without
        // any fetch.
        isLoading = false;
        StateHasChanged();
    }

    async Task OnClickDownloadCIS(string path)
    {
        var getFileContentRequestCommand = new GetFileContentRequestCommand
        {
            Path = path
        };
        var response = await Mediatr.Send(getFileContentRequestCommand);
        if(response.Data.IsSuccess)
        {
            // The file name is the path's last "/" segment, e.g. "docs/cis/a.pdf" gives "a.pdf".
            await DownloadFileService.DownloadFile(path.Split("/").LastOrDefault()!, response.Data.Content, FileMaxSizes.MB40, "application/pdf");
        }
        else
        {
            Toaster.Add("Failed to download CIS. Please try again later.", Severity.Error);
        }
    }

    async Task OnClickRemoveCIS(string id, string productName, string certificate)
    {
       var removeCISRequestCommnad = new RemoveCISRequestCommnad
       {
           Id = id,
           PdrpId = ProjectDesignReviewPlan.Id,
           ProductName = productName,
           Certificate = certificate
       };
       var response = await Mediatr.Send(removeCISRequestCommnad);
       if(response.Data.IsSuccess)
       {
           Toaster.Add($"CIS certificate successfully removed \"{productName}\"", Severity.Success);
       }
       else
       {
            Toaster.Add("Failed to remove CIS. Please try again later.", Severity.Error);
            // Returning here keeps a failed removal from reloading the list.
            return;
       }
       await ReloadDataAsync();
       StateHasChanged();
    }

    async Task ReloadDataAsync()
    {
        isLoading = true;
        // Rendering before the await shows the loading state while the request runs.
        StateHasChanged();
        var getCISRequestCommand = new GetCarbonIntensityScoresRequestCommand
        {
            PdrpId = ProjectDesignReviewPlan.Id
        };
        var response = await Mediatr.Send(getCISRequestCommand);
        if(response.Data.IsSuccess)
        {
            // On failure the previous model stays, and isLoading is still cleared below.
            CarbonIntensityScoreInput = new CarbonIntensityScoreFormModel(ProjectDesignReviewPlan, response.Data.CarbonIntensityScores);
        }
        isLoading = false;
        StateHasChanged();
    }

    void OnOpenDrawer()
    {
        // Only entries whose Certificate is null or empty are passed, by product name.
        CarbonIntensityScoreDrawer.Prepare(CarbonIntensityScoreInput.CIS.Where(x => string.IsNullOrEmpty(x.Certificate)).Select(x => x.ProductName).ToList(), ProjectDesignReviewPlan);
        // This toggles, so the same call also closes an open drawer.
        cisDrawer = !cisDrawer;
        StateHasChanged();
    }
}

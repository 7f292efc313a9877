/*
 * Shows a right-anchored temporary MudBlazor drawer that wraps ProjectDetailsPINView and gives it
 * the download callbacks it invokes. A parent opens the drawer through the two-way bound
 * Open/OpenChanged pair and loads data with one of the PrepareAsync overloads, which forward to
 * the child view captured during rendering. Every download first asks the mediator for the file
 * bytes, then passes them to the browser download service, or shows an error snackbar when the
 * response reports failure.
 */
using System.Linq;
using System.Threading.Tasks;
using BlazorDownloadFile;
using Zaldetor.Web.UI.Commons.Client.Commands;
using Zaldetor.Web.UI.Commons.Client.Shared.Projects;
using Zaldetor.Web.UI.Shared;
using MediatR;
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace Zaldetor.Web.UI.Commons.Client.Shared.CreditClaims.Project;

public class ProjectDetailsPINDrawer : ComponentBase
{
    /// <summary>
    /// Set only by the reference capture during rendering, so it stays null until the drawer's
    /// content has rendered once.
    /// </summary>
    private ProjectDetailsPINView ProjectDetailsPINView;

    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<MudBlazor.MudDrawer>(0);
        __builder.AddAttribute(1, "Width", "650px");
        __builder.AddAttribute(2, "Style", "background: #FAFAFA;");
        __builder.AddAttribute(3, "Elevation", (int)(1));
        __builder.AddAttribute(4, "Anchor", (global::MudBlazor.Anchor)(MudBlazor.Anchor.End));
        __builder.AddAttribute(5, "Variant", (global::MudBlazor.DrawerVariant)(MudBlazor.DrawerVariant.Temporary));
        __builder.AddAttribute(6, "Open", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(Open));
        // Drawer open-state changes go through OnCloseDrawer so the parent's bound Open value
        // follows the drawer.
        __builder.AddAttribute(7, "OpenChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Boolean>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Boolean>(this, (System.Func<System.Boolean, System.Threading.Tasks.Task>)((e) => OnCloseDrawer(e)))));
        __builder.AddAttribute(8, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
            __builder2.OpenElement(9, "div");
            __builder2.AddAttribute(10, "class", "w-100 p-2");
            __builder2.OpenComponent<MudBlazor.MudText>(11);
            __builder2.AddAttribute(12, "Typo", (global::MudBlazor.Typo)(MudBlazor.Typo.h6));
            __builder2.AddAttribute(13, "Class", "p-3 mt-3");
            __builder2.AddAttribute(14, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                __builder3.AddMarkupContent(15, "<b>Project Description - Supporting Documents</b>");
            }
            ));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(16, "\r\n        ");
            __builder2.OpenComponent<Zaldetor.Web.UI.Commons.Client.Shared.Projects.ProjectDetailsPINView>(17);
            __builder2.AddAttribute(18, "DownloadFile", (System.Func<System.String, System.String, System.String, System.String, System.Threading.Tasks.Task>)(DownloadFile));
            __builder2.AddAttribute(19, "DownloadContract", (System.Func<Zaldetor.Model.Projects.PDRP.ProjectDesignReviewPlan, Zaldetor.Model.Projects.Project, System.Threading.Tasks.Task>)(DownloadContract));
            __builder2.AddAttribute(20, "DownloadPin", (System.Func<Zaldetor.Model.Projects.PDRP.ProjectDesignReviewPlan, Zaldetor.Model.Projects.Project, System.Threading.Tasks.Task>)(DownloadPIN));
            __builder2.AddAttribute(21, "Lg", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(12));
            __builder2.AddAttribute(22, "DownloadBoundaries", (System.Func<Zaldetor.Model.Projects.ProjectAreaField, System.Threading.Tasks.Task>)(DownloadBoundaries));
            // Stores the rendered child instance so PrepareAsync can call into it directly.
            __builder2.AddComponentReferenceCapture(23, (__value) => {
                ProjectDetailsPINView = (Zaldetor.Web.UI.Commons.Client.Shared.Projects.ProjectDetailsPINView)__value;
            }
            );
            __builder2.CloseComponent();
            __builder2.CloseElement();
        }
        ));
        __builder.CloseComponent();
    }
    [Parameter]
    public bool Open { get; set; }

    [Parameter]
    public EventCallback<bool> OpenChanged { get; set; }

    public string PdrpId { get; set; }

    [Inject]
    private ISnackbar Toaster { get; set; }

    [Inject]
    private IMediator Mediatr { get; set; }

    [Inject]
    private IBlazorDownloadFileService DownloadFileService { get; set; }

    /// <summary>
    /// The saved name joins title and name, e.g. title "North Field" and name
    /// "ProjectSignedPPAPDF.pdf" give "North Field - ProjectSignedPPAPDF.pdf"; the download is
    /// capped at FileMaxSizes.MB40.
    /// </summary>
    private async Task DownloadFile(string filePath, string name, string fileType, string title)
    {
        var response = await Mediatr.Send(new GetFileContentRequestCommand
        {
            Path = filePath
        });

        // Only a successful response reaches the browser; any other result ends in a generic error
        // toast and no exception is raised here.
        if (response.Data.IsSuccess)
        {
            await DownloadFileService.DownloadFile($"{title} - {name}", response.Data.Content, FileMaxSizes.MB40, fileType);
        }
        else
        {
            Toaster.Add($"Failed to download file. Please, try again later", Severity.Error);
        }
    }

    private async Task DownloadContract(Zaldetor.Model.Projects.PDRP.ProjectDesignReviewPlan projectDesignReviewPlan, Zaldetor.Model.Projects.Project project)
    {
        // The stored signed-contract path is fetched under a fixed PDF name, prefixed by the
        // project's title entity.
        await DownloadFile(projectDesignReviewPlan.MrvContract.SignedContract, "ProjectSignedPPAPDF.pdf", "application/pdf", project.TitleComponents.Entity);
    }

    private async Task DownloadPIN(Zaldetor.Model.Projects.PDRP.ProjectDesignReviewPlan projectDesignReviewPlan, Zaldetor.Model.Projects.Project project)
    {
        // Same flow as DownloadContract but reads the Pin path, so only the file and its saved
        // name differ.
        await DownloadFile(projectDesignReviewPlan.MrvContract.Pin, "ProjectDesignReviewPlanPDF.pdf", "application/pdf", project.TitleComponents.Entity);
    }

    /// <summary>
    /// PdrpId is kept even when the view is not yet rendered; in that case nothing is loaded into
    /// the view by this call.
    /// </summary>
    public async Task PrepareAsync(string pdrpId)
    {
        PdrpId = pdrpId;

        if (ProjectDetailsPINView != null)
        {
            await ProjectDetailsPINView.PrepareAsync(PdrpId);
        }

        // Re-renders so the drawer reflects the new data after the child has been prepared.
        StateHasChanged();
    }

    public async Task PrepareAsync(Zaldetor.Model.Projects.PDRP.ProjectDesignReviewPlan projectDesignReviewPlan, Zaldetor.Model.Projects.Project project)
    {
        // Passes already-loaded models straight to the view, with no lookup by id; the call is
        // skipped if the view has not rendered yet.
        ProjectDetailsPINView?.Prepare(projectDesignReviewPlan, project);

        StateHasChanged();
    }

    /// <summary>
    /// The argument is the drawer's new open state despite its name, e.g. false when the drawer
    /// closes; it is stored and then echoed to the parent.
    /// </summary>
    protected virtual async Task OnCloseDrawer(bool close)
    {
        Open = close;
        await OpenChanged.InvokeAsync(Open);
    }

    private async Task DownloadBoundaries(Zaldetor.Model.Projects.ProjectAreaField projectAreaField)
    {
        // Entries whose Source is null are dropped from both lists, so an area with no sourced
        // shapes sends two empty lists.
        var response = await Mediatr.Send(new GetAreaBoundariesDocumentsRequestCommand
        {
            Boundaries = projectAreaField.Boundaries.Where(x => x.Source != null).Select(x => x.Source).ToList(),
            Excluded = projectAreaField.Excluded.Where(x => x.Source != null).Select(x => x.Source).ToList()
        });

        if (response.Data.IsSuccess)
        {
            // The archive is named after the area field, e.g. "Plot A.zip", and allows up to
            // FileMaxSizes.MB80, twice the single-file limit.
            await DownloadFileService.DownloadFile($"{projectAreaField.Name}.zip", response.Data.Content, FileMaxSizes.MB80, $"application/zip");
        }
        else
        {
            Toaster.Add($"Failed to download file. Please, try again later", Severity.Error);
        }
    }
}

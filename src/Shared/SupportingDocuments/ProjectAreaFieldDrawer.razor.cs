/*
 * Manages a drawer that shows one project area field, its boundary and ownership documents, and
 * its map polygons. The parent calls Prepare with the field, note, project and a base URL. Prepare
 * loads the field into fieldView and moves the browser URL to the field's own path. Closing the
 * drawer restores that base URL, clears the polygons and reports the new open state through
 * OpenChanged.
 */
using Zaldetor.Model.Projects;
using Zaldetor.Model.Projects.PIN;
using Zaldetor.Web.UI.Commons.Client.Shared.Projects;
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace Zaldetor.Web.UI.Commons.Client.Shared.SupportingDocuments;

public partial class ProjectAreaFieldDrawer : BaseProjectDetailsComponent
{

    [Parameter]
    public bool Open { get; set; }

    [Parameter]
    public EventCallback<bool> OpenChanged { get; set; }
    ProjectAreaFieldView fieldView;

    [Parameter]
    public EventCallback OnDownloadBoundariesDocument { get; set; }

    [Parameter]
    public EventCallback OnDownloadExludedBoundariesDocument { get; set; }

    /// <summary>
    /// A false argument means the drawer is closing, so the URL and map are reset first. The parent
    /// is notified only after Open is updated, so it receives the new value.
    /// </summary>
    protected virtual async Task OnCloseDrawer(bool close)
    {
        if (!close)
        {
            ChangeUrl(baseURI ?? "");
            await fieldView.RemoveMapPolygons();
        }
        Open = close;
        await OpenChanged.InvokeAsync(Open);
    }

    private ProjectInterestNote ProjectInterestNote = new ProjectInterestNote();
    private Project Project = new Project();
    private ProjectAreaField ProjectAreaField = new ProjectAreaField();
    private string baseURI = string.Empty;

    /// <summary>
    /// Loading is forced on so the field is loaded into the form while the drawer shows a busy
    /// state.
    /// </summary>
    public async void Prepare(ProjectAreaField projectAreaField, ProjectInterestNote projectInterestNote, Project project, string uri)
    {
        if (!IsLoading)
        {
            IsLoading = !IsLoading;
        }

        ProjectAreaField = projectAreaField;
        Project = project;
        ProjectInterestNote = projectInterestNote;

        fieldView.GetProjectAreaFieldFormInput(ProjectAreaField);

        // The URL is kept unchanged so that closing can return to it.
        baseURI = uri;

        // Example: with uri ".../field/list" and an Id of 7, the URL becomes ".../field/7". Every
        // occurrence of "/list" is removed, not only the last one.
        uri = uri.Replace("/list", "");

        ToggleLoading();

        ChangeUrl(uri + "/" + ProjectAreaField.Id);
    }

    private async Task OnDownloadOwnershipDocument(string filePath)
    {
        // Project must actually be a ProjectShortWithStats, or this cast throws
        // InvalidCastException.
        await DownloadFile(filePath, "Project Area Ownership Documents.pdf", "application/pdf", ((ProjectShortWithStats)Project).TitleComponents.Entity);
    }

    private async Task OnDownloadPermissionDocument(string filePath)
    {
        await DownloadFile(filePath, "Project Area Usage Permission Documents.pdf", "application/pdf", ((ProjectShortWithStats)Project).TitleComponents.Entity);
    }
}

/*
 * Lists the area fields of a project interest note in a drawer and opens a nested
 * ProjectAreaFieldDrawer for a chosen field. Prepare records the note and project, copies their
 * ids into the inherited ID and ProjectId, and moves the browser URL to a "/field/list" path under
 * the base URL. That list URL is passed on to the nested drawer, which builds the single-field URL
 * from it.
 */
using Zaldetor.Model.Projects;
using Zaldetor.Model.Projects.PIN;
using Zaldetor.Web.UI.Commons.Client.Shared.Projects;
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace Zaldetor.Web.UI.Commons.Client.Shared.SupportingDocuments;

public partial class ProjectAreaFieldListDrawer : BaseProjectDetailsComponent
{
    [Parameter]
    public bool Open { get; set; }

    [Parameter]
    public EventCallback<bool> OpenChanged { get; set; }

    /// <summary>
    /// Only a close (false) resets the URL, to the base URL saved in Prepare.
    /// </summary>
    protected virtual async Task OnCloseDrawer(bool close)
    {
        if (!close)
        {
            ChangeUrl(baseURI ?? "");
        }
        Open = close;
        await OpenChanged.InvokeAsync(Open);
    }

    private ProjectInterestNote projectInterestNote = new ProjectInterestNote();
    private Project project = new Project();
    private string baseURI = string.Empty;
    private ProjectAreaFieldDrawer projectAreaFieldDrawer;
    private string URI = string.Empty;
    private bool viewProjectAreaField;

    public void Prepare(ProjectInterestNote projectInterestNote, Project project, string uri)
    {
        if (!IsLoading)
        {
            IsLoading = !IsLoading;
        }
        this.projectInterestNote = projectInterestNote;
        this.project = project;
        ID = projectInterestNote.Id;
        ProjectId = projectInterestNote.ProjectId;
        baseURI = uri;
        // Example: for base ".../notes/3", URI is ".../notes/3/field/list".
        URI = baseURI + "/field/list";
        ToggleLoading();
        ChangeUrl(URI);
    }

    private void OnClickViewField(ProjectAreaField field)
    {
        // Nothing happens until the nested drawer reference exists.
        if (projectAreaFieldDrawer != null)
        {
            projectAreaFieldDrawer.Prepare(field, projectInterestNote, project, URI);
            // Flipping the flag and calling StateHasChanged make the component re-render.
            viewProjectAreaField = !viewProjectAreaField;
            StateHasChanged();
        }
    }
}

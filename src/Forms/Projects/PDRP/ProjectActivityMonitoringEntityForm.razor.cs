/*
 * Declares the parameters and injected snackbar and mediator services for a Blazor component bound
 * to one activity monitoring entry model.
 */
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PDRP.Model;
using MediatR;
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.PDRP;

public partial class ProjectActivityMonitoringEntityForm
{
    [Parameter] public int Index { get; set; }
    [Inject] private ISnackbar Toaster { get; set; } = null!;
    [Inject] private IMediator Mediatr { get; set; } = null!;
    /// <summary>
    /// Defaults to true, so editing is allowed unless a parent passes false.
    /// </summary>
    [Parameter] public bool IsEditable { get; set; } = true;

    /// <summary>
    /// Starts as a new empty model, so the component has an instance even when no entry is passed.
    /// </summary>
    [Parameter] public ProjectActivityMonitoringEntryFormModel ProjectActivityMonitoringEntry { get; set; } = new();
}

using GoogleMapsComponents;
using GoogleMapsComponents.Maps;
using MediatR;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Zaldetor.Model.Projects;

namespace Zaldetor.Web.UI.Commons.Client.Shared.Projects;

/// <summary>
/// What the project-details views share: the host's download delegates, the ids of what they show,
/// a loading flag, the open state of their panels and the page address shown while they are open.
/// </summary>
public class BaseProjectDetailsComponent : ComponentBase
{
    /// <summary>(file path, file name, content type, project title).</summary>
    [Parameter]
    public Func<string, string, string, string, Task> DownloadFile { get; set; }

    [Parameter]
    public Func<ProjectAreaField, Task> DownloadBoundaries { get; set; }

    [Inject]
    protected IMediator Mediator { get; set; }

    [Inject]
    protected IJSRuntime JSRuntime { get; set; }

    public string ID { get; set; }
    public string ProjectId { get; set; }
    protected bool IsLoading { get; set; }

    protected bool IsOpenGovernmentIds { get; set; }
    protected bool IsOpenProjectArea { get; set; }
    protected bool isOpenEligibilityStatement;
    protected bool isOpenRegulation;
    protected Dictionary<int, bool> isPanelExpanded = new();

    protected GoogleMap map = new();
    protected MapOptions mapOptions = new() { Zoom = 14, Center = new LatLngLiteral(0, 0), MapTypeId = MapTypeId.Roadmap };

    protected void ToggleLoading()
    {
        IsLoading = !IsLoading;
        StateHasChanged();
    }

    /// <summary>Shows the address in the browser without navigating.</summary>
    protected void ChangeUrl(string url) => _ = JSRuntime.InvokeVoidAsync("history.replaceState", null, "", url).AsTask();

    /// <summary>Label of a party's government-id download button, idle or in progress.</summary>
    protected static string GetDownloadText(string name, bool loading) =>
        $"{(loading ? "DOWNLOADING" : "DOWNLOAD")} {name?.ToUpper()} GOVERNMENT ID";

    protected void ExpandedChanged(bool expanded, int index) => isPanelExpanded[index] = expanded;
}

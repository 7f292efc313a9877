/*
 * Runs a drawer for creating or editing a potato GHG record. A parent calls Prepare to open it:
 * Prepare builds a return URI, loads the record into a form model and rewrites the address to an
 * edit or create path. Submitting validates the form and reports the record with its validity
 * through OnChange, while computing reports it as valid without validating. Deleting closes the
 * drawer before OnDelete is raised.
 */
using Zaldetor.Web.UI.Commons.Client.CFT.BaseComponents;
using Zaldetor.Web.UI.Commons.Client.CFT.Models.Potatos;
using Zaldetor.Web.UI.Commons.Client.Helper;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;

namespace Zaldetor.Web.UI.Commons.Client.CFT.GHG.Potato;

public partial class PotatoGhgDrawer : CFTBaseComponent
{
    [Parameter]
    public EventCallback OnDrawerClose { get; set; }

    [Parameter]
    public EventCallback<(Model.CFT.Potatos.PotatoGhg PotatoGhg, bool Valid)> OnChange { get; set; }

    [Parameter] public EventCallback<Model.CFT.Potatos.PotatoGhg> OnDelete { get; set; }

    [Parameter]
    public Model.CFT.Potatos.PotatoGhg PotatoGhg { get; set; } = new();

    [Parameter]
    public FormAction FormAction { get; set; }

    [Parameter]
    public bool IsShow { get; set; }

    [Parameter]
    public bool IsEditable { get; set; } = true;

    [Parameter] public string YearOption { get; set; } = string.Empty;

    [Parameter]
    public List<Model.CFT.Misc.GhgField> GhgSelectedField { get; set; } = new();

    [Parameter]
    public Model.Projects.PDRP.ProjectDesignReviewPlan ProjectDesignReviewPlan { get; set; } = new();

    private string baseURI = string.Empty;
    private PotatoDataFormModel PotatoData = new();
    private PotatoDataFormModel.PotatoDataValidator potatoDataValidator = new();
    public bool IsValid = true;

    private async Task CloseDrawer(bool close)
    {
        // The base class receives baseURI as the return address. OnDrawerClose is raised only when
        // close is false.
        await OnCloseDrawer(close, baseURI);
        if (!close)
        {
            await OnDrawerClose.InvokeAsync();
        }
    }

    private async Task OnComputeResult ()
    {
        // Reports true without running the validator, unlike OnSubmit.
        await OnChange.InvokeAsync((PotatoGhg, true));
    }

    /// <summary>
    /// As an async void method, its caller cannot await it, and each step after an await takes
    /// effect later.
    /// </summary>
    public async void Prepare(Model.CFT.Potatos.PotatoGhg potatoGhg, string backTitle, string uri, string ghgId = null, bool useDefaultBaseUri = false)
    {
        await JSRuntime.InvokeAsync<string>("disableOutsideDrawerClick", string.Empty);
        BackTitle = backTitle;
        if (useDefaultBaseUri)
        {
            baseURI = uri;
        }
        else
        {
            // Keeps the current URI up to the plan id, then appends the id and uri. For example,
            // ".../plans/42/x" with id "42" and uri "ghg" gives ".../plans/42/ghg".
            baseURI = NavigationManager.Uri.Split(ProjectDesignReviewPlan.Id).FirstOrDefault() + ProjectDesignReviewPlan.Id + "/" + uri;
            if (baseURI.Contains(NavigationManager.BaseUri, StringComparison.OrdinalIgnoreCase))
            {
                // Strips the app base so baseURI stays relative.
                baseURI = baseURI.Replace(NavigationManager.BaseUri, string.Empty);
            }
        }
        Open = true;
        IsValid = true;
        if (potatoGhg != null)
        {
            PotatoGhg = potatoGhg;
            PotatoData = new PotatoDataFormModel(PotatoGhg.PotatoData);
            // Records already marked "computed" skip validation and keep IsValid true.
            if(potatoGhg.Status != "computed")
            {
                var res = await potatoDataValidator.ValidateAsync(PotatoData);
                IsValid = res.IsValid;
            }
            ChangeUrl(baseURI + "/" + ghgId + "/potato/edit");
        }
        else
        {
            PotatoGhg = new Model.CFT.Potatos.PotatoGhg();
            PotatoData = new PotatoDataFormModel();
            ChangeUrl(baseURI + "/potato/create");
        }
        // Prepare is called directly rather than through a parameter change, so a re-render is
        // requested explicitly.
        StateHasChanged();
    }

    private async Task OnDeleteGHG ()
    {
        // Passing false also raises OnDrawerClose, before OnDelete runs.
        await CloseDrawer(false);
        await OnDelete.InvokeAsync(PotatoGhg);
    }

    private async Task OnSubmit()
    {
        var res = await potatoDataValidator.ValidateAsync(PotatoData);
        IsValid = res.IsValid;
        await OnChange.InvokeAsync((PotatoGhg, IsValid));
    }
}

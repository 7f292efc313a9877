/*
 * Backs a right-anchored drawer that shows and edits one crop's greenhouse-gas inputs and results.
 * A parent calls PrepareAsync to set the title, build a route, and load either the given CropGhg
 * or a blank one. PrepareAsync then opens the drawer and rewrites the browser URL. Both form edits
 * and result recomputes send the current CropGhg back through OnChange, and every close path goes
 * through OnCloseDrawer with the stored baseURI.
 */
using Zaldetor.Model.CFT.Crops;
using Zaldetor.Model.Projects.PDRP;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Zaldetor.Web.UI.Commons.Client.Helper;
using Zaldetor.Web.UI.Commons.Client.Shared.Misc.BackDrawer;
using Zaldetor.Web.UI.Commons.Client.CFT.Models.Crops;
using Zaldetor.Web.UI.Commons.Client.CFT.BaseComponents;

namespace Zaldetor.Web.UI.Commons.Client.Shared.CreditClaims.GHG.Crop;

public partial class CropGhgDrawer : CFTBaseComponent
{
    #region Parameters
    [Parameter]
    public CropGhg CropGhg { get; set; } = new();

    [Parameter]
    public bool IsViewDrawer { get; set; }

    [Parameter]
    public bool IsEditable { get; set; } = true;

    [Parameter]
    public ProjectDesignReviewPlan ProjectDesignReviewPlan { get; set; } = new();

    [Parameter]
    public EventCallback<CropGhg> OnChange { get; set; }

    [Parameter]
    public string YearOption { get; set; } = string.Empty;

    [Parameter]
    public FormAction FormAction { get; set; }

    [Parameter]
    public EventCallback OnDrawerClose { get; set; }
    #endregion

    /// <summary>
    /// Route prefix built in PrepareAsync and reused on close, so it must be set before the drawer
    /// can be closed.
    /// </summary>
    private string baseURI = string.Empty;
    private bool IsShow = true;
    private CropDataFormModel CropData = new();

    public async Task PrepareAsync(bool isViewDrawer, string backTitle, CropGhg cropGhg, string uri,
        string ghgId = null, bool useDefaultBaseUri = false)
    {
        await JSRuntime.InvokeAsync<string>("disableOutsideDrawerClick", string.Empty);
        BackTitle = backTitle;
        IsViewDrawer = isViewDrawer;

        if (useDefaultBaseUri)
        {
            baseURI = uri;
        }
        else
        {
            baseURI = NavigationManager.Uri.Split(ProjectDesignReviewPlan.Id).FirstOrDefault() + ProjectDesignReviewPlan.Id + "/" + uri;

            if (baseURI.Contains(NavigationManager.BaseUri, StringComparison.OrdinalIgnoreCase))
            {
                baseURI = baseURI.Replace(NavigationManager.BaseUri, string.Empty);
            }
        }

        Open = true;
        // A null crop means create mode, which uses the "/create" route and ignores ghgId.
        if (cropGhg != null)
        {
            CropGhg = cropGhg;
            CropData = new CropDataFormModel(CropGhg.CropData);
            ChangeUrl(baseURI + "/" + ghgId);
        }
        else
        {
            CropGhg = new CropGhg();
            CropData = new CropDataFormModel();
            ChangeUrl(baseURI + "/create");
        }

        StateHasChanged();
    }

    /// <summary>
    /// OpenChanged passes the new open state, so the parent is told only when the drawer is
    /// actually closing.
    /// </summary>
    private async Task CloseDrawer(bool close)
    {
        await OnCloseDrawer(close, baseURI);
        if (!close)
        {
            await OnDrawerClose.InvokeAsync();
        }
    }

    private async Task OnComputeResult()
    {
        await OnChange.InvokeAsync(CropGhg);
    }

    private async Task OnSubmit()
    {
        await OnChange.InvokeAsync(CropGhg);
    }

    private void OnShowResult(bool value)
    {
        IsShow = value;
    }
}

/*
 * Code-behind for a crop summary card whose EDIT or VIEW button opens a single CropGhgDrawer.
 * Crops saved in the drawer come back through OnActiveCropChange and are forwarded to the parent.
 */
using Zaldetor.Model.CFT.Crops;
using Zaldetor.Model.CFT.Misc;
using Zaldetor.Model.Projects.PDRP;
using Microsoft.AspNetCore.Components;
using Zaldetor.Web.UI.Shared.Constants;
using Zaldetor.Web.UI.Commons.Client.Units;
using Zaldetor.Web.UI.Commons.Client.Helper;
using Zaldetor.Web.UI.Commons.Client.Shared.Misc;

namespace Zaldetor.Web.UI.Commons.Client.Shared.CreditClaims.GHG.Crop;

public partial class CropQuantification
{
    #region Private
    private CropGhgDrawer CropViewEdit;
    /// <summary>
    /// Two-way bound to the drawer's Open, and the button handlers flip it after PrepareAsync.
    /// </summary>
    private bool viewCropEdit;
    #endregion

    #region Inject
    [Inject]
    private NavigationManager NavigationManager { get; set; }
    #endregion

    #region Parameters
    [Parameter]
    public int Index { get; set; }

    [Parameter]
    public CropGhg CropGhg { get; set; } = new();

    [Parameter]
    public EventCallback<CropGhg> OnActiveChange { get; set; }

    [Parameter]
    public EventCallback OnCloseDrawerEvent { get; set; }

    [Parameter]
    public string BaseComponent { get; set; } = string.Empty;

    [Parameter]
    public bool IsEditable { get; set; } = false;

    [Parameter]
    public string YearOption { get; set; } = string.Empty;

    [Parameter]
    public ProjectDesignReviewPlan ProjectDesignReviewPlan { get; set; } = new();

    [Parameter]
    public string BackTitle { get; set; } = string.Empty;

    [Parameter]
    public bool UseDefaultBaseUri { get; set; } = false;

    [Parameter]
    public EventCallback OnDrawerClose { get; set; }
    #endregion

    /// <summary>
    /// Replaces the card's crop so its field chips and net CO2e total show the drawer's latest
    /// data.
    /// </summary>
    async void OnActiveCropChange(CropGhg cropGhg)
    {
        CropGhg = cropGhg;
        await OnActiveChange.InvokeAsync(CropGhg);
    }
}

/*
 * Opens the reviewer's baseline crop drawer. PrepareAsync stores the plan, claim and title on
 * inherited state, and points the URL at baseUri plus "/baseline/crop". It then hands the same
 * route to the child view to load the crop.
 */
using Zaldetor.Model.Projects.PDRP;
using Microsoft.AspNetCore.Components;
using Zaldetor.Web.UI.Commons.Client.Shared.Misc.BackDrawer;
using Zaldetor.Web.UI.Commons.Client.Shared.CreditClaims.GHG.Crop;

namespace Zaldetor.Web.UI.Auditor.Client.Shared.GHG;

public partial class GHGBaselineCropDrawer : BaseGHGComponent
{
    #region partial
    private BaselineCropView BaselineCropView;
    #endregion

    #region Private
    private string BaseUri = string.Empty;
    #endregion

    public async Task PrepareAsync(ProjectDesignReviewPlan projectDesignReviewPlan, string backTitle,
        string claimId, string ghgId, string baseUri)
    {
        BackTitle = backTitle;
        ProjectDesignReviewPlan = projectDesignReviewPlan;
        ClaimId = claimId;
        BaseUri = baseUri;
        ChangeUrl(BaseUri + "/baseline/crop");

        await BaselineCropView.PrepareAsync(projectDesignReviewPlan, BackTitle, ghgId, baseUri + "/baseline/crop");
    }
}

/*
 * Sets up a drawer for rice baseline data: PrepareAsync stores the plan, back title and claim id
 * on inherited state, hands ChangeUrl the rice path, then prepares the embedded view with that
 * same path.
 */
using System.Threading.Tasks;
using Zaldetor.Model.Projects.PDRP;
using Zaldetor.Web.UI.Auditor.Client.Shared.GHG;
using Microsoft.AspNetCore.Components;

namespace Zaldetor.Web.UI.Commons.Client.Shared.CreditClaims.GHG.Rice;

public partial class GHGBaselineRiceDrawer : BaseGHGComponent
{
    private string BaseUri = string.Empty;

    /// <summary>
    /// Must be set before PrepareAsync runs, because PrepareAsync calls it without a null check.
    /// </summary>
    private BaselineRiceView BaselineRiceView;

    public async Task PrepareAsync(
        ProjectDesignReviewPlan projectDesignReviewPlan,
        string backTitle,
        string claimId,
        string ghgId,
        string baseUri = ""
    )
    {
        BackTitle = backTitle;
        ProjectDesignReviewPlan = projectDesignReviewPlan;
        ClaimId = claimId;
        BaseUri = baseUri;
        
        ChangeUrl(BaseUri + "/baseline/rice");
        await BaselineRiceView.PrepareAsync(projectDesignReviewPlan, BackTitle, ghgId, baseUri + "/baseline/rice");
    }
}

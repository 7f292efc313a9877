/*
 * Opens the livestock part of a GHG project review. It stores the plan, claim id and base address
 * on the inherited members, then points the browser address at the livestock path.
 */
using Zaldetor.Model.Projects.PDRP;
using Microsoft.AspNetCore.Components;

namespace Zaldetor.Web.UI.Commons.Client.Shared.CreditClaims.GHG.Livestock
{
    public partial class GHGProjectLivestockDrawer : Auditor.Client.Shared.GHG.BaseGHGComponent
    {
        ProjectLivestockView ProjectLivestockView;
        string BaseUri = string.Empty;

        public async Task PrepareAsync(ProjectDesignReviewPlan projectDesignReviewPlan, string claimId, string ghgId, string baseUri = "")
        {
            ProjectDesignReviewPlan = projectDesignReviewPlan;
            ClaimId = claimId;
            BaseUri = baseUri;
            ChangeUrl(BaseUri + "/project/livestock");

            // The nested view gets that same path, so its own address changes build on it.
            await ProjectLivestockView.PrepareAsync(projectDesignReviewPlan, ghgId, baseUri + "/project/livestock");
        }
    }
}

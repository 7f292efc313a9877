/*
 * Keeps the plan, back title, claim id and base address given to PrepareAsync, calls ChangeUrl
 * with the base address plus "/project/dairy", and then passes the plan, title, estimate id and
 * that same address down to the embedded dairy view.
 */
using Zaldetor.Model.Projects.PDRP;
using Zaldetor.Web.UI.Auditor.Client.Shared.GHG;
using Zaldetor.Web.UI.Commons.Client.Shared.Misc.BackDrawer;
using Microsoft.AspNetCore.Components;
using System.Threading.Tasks;

namespace Zaldetor.Web.UI.Commons.Client.Shared.CreditClaims.GHG.Dairy
{
    public partial class GHGProjectDairyDrawer : BaseGHGComponent
    {
        private string BaseUri = string.Empty;
        private ProjectDairyView ProjectDairyView;
        public async Task PrepareAsync(ProjectDesignReviewPlan projectDesignReviewPlan, string backTitle, string claimId, string ghgId, string baseUri = "")
        {
            BackTitle = backTitle;
            ProjectDesignReviewPlan = projectDesignReviewPlan;
            ClaimId = claimId;
            BaseUri = baseUri;

            ChangeUrl(BaseUri + "/project/dairy");

            // ProjectDairyView is filled by the @ref in the markup, so PrepareAsync only works
            // after the drawer has rendered once.
            await ProjectDairyView.PrepareAsync(projectDesignReviewPlan, BackTitle, ghgId, baseUri + "/project/dairy");
        }
    }
}

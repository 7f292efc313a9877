/*
 * Drawer for the baseline beef GHG view of a claim. PrepareAsync stores the plan, title, claim Id
 * and base path, points the URL at the baseline beef route, then passes the same values and path
 * to the BaselineBeefView child.
 */
using Zaldetor.Model.Projects.PDRP;
using Zaldetor.Web.UI.Auditor.Client.Shared.GHG;
using System.Threading.Tasks;

namespace Zaldetor.Web.UI.Commons.Client.Shared.CreditClaims.GHG.Beef
{
    public partial class GHGBaselineBeefDrawer : BaseGHGComponent
    {
        private BaselineBeefView BaselineBeefView;
        private string BaseUri = string.Empty;
        /// <summary>
        /// BaselineBeefView must be non-null when this runs; an empty baseUri yields the path
        /// "/baseline/beef".
        /// </summary>
        public async Task PrepareAsync(ProjectDesignReviewPlan projectDesignReviewPlan, string backTitle, string claimId, string ghgId, string baseUri = "")
        {
            BackTitle = backTitle;
            ProjectDesignReviewPlan = projectDesignReviewPlan;
            ClaimId = claimId;
            BaseUri = baseUri;
            ChangeUrl(BaseUri + "/baseline/beef");
            await BaselineBeefView.PrepareAsync(projectDesignReviewPlan, BackTitle, ghgId, baseUri + "/baseline/beef");
        }
    }
}

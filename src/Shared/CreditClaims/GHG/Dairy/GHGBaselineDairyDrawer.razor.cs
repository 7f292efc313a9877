/*
 * Drawer for baseline dairy data. PrepareAsync stores the claim context in base-class state and
 * moves the page address to baseUri plus "/baseline/dairy". It then passes that same address to
 * the inner BaselineDairyView so it can load the record named by ghgId. The close handlers pass
 * BaseUri to OnCloseDrawer.
 */
using Zaldetor.Model.Projects.PDRP;
using Zaldetor.Web.UI.Auditor.Client.Shared.GHG;
using Zaldetor.Web.UI.Commons.Client.Shared.Misc.BackDrawer;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using System.Threading.Tasks;

namespace Zaldetor.Web.UI.Commons.Client.Shared.CreditClaims.GHG.Dairy
{
    public partial class GHGBaselineDairyDrawer : BaseGHGComponent
    {
        private string BaseUri = string.Empty;
        private BaselineDairyView BaselineDairyView;

        public async Task PrepareAsync(ProjectDesignReviewPlan projectDesignReviewPlan, string backTitle, string claimId, string ghgId, string baseUri = "")
        {
            BackTitle = backTitle;
            ProjectDesignReviewPlan = projectDesignReviewPlan;
            ClaimId = claimId;
            BaseUri = baseUri;
            // For baseUri "projects/P1/claims/C1" the address becomes
            // "projects/P1/claims/C1/baseline/dairy".
            ChangeUrl(BaseUri + "/baseline/dairy");
            await BaselineDairyView.PrepareAsync(projectDesignReviewPlan, BackTitle, ghgId, baseUri + "/baseline/dairy");
        }
    }
}

/*
 * Sets up a drawer for rice project data the same way: PrepareAsync stores the plan, back title
 * and claim id on inherited state, hands ChangeUrl the project rice path, then prepares the
 * embedded view with it.
 */
using System.Threading.Tasks;
using Zaldetor.Model.Projects.PDRP;
using Zaldetor.Web.UI.Auditor.Client.Shared.GHG;
using Microsoft.AspNetCore.Components;

namespace Zaldetor.Web.UI.Commons.Client.Shared.CreditClaims.GHG.Rice;

public partial class GHGProjectRiceDrawer : BaseGHGComponent
{
    
    private ProjectRiceView ProjectRiceView;
    
    
    private string BaseUri = string.Empty;

    public async Task PrepareAsync(ProjectDesignReviewPlan projectDesignReviewPlan,
        string backTitle,
        string claimId,
        string ghgId,
        string baseUri = "")
    {
        BackTitle = backTitle;
        ProjectDesignReviewPlan = projectDesignReviewPlan;
        ClaimId = claimId;
        BaseUri = baseUri;
        
        // With the default empty baseUri the path is just "/project/rice", and the view receives
        // that same string.
        ChangeUrl(BaseUri + "/project/rice");
        await ProjectRiceView.PrepareAsync(projectDesignReviewPlan, BackTitle, ghgId, baseUri + "/project/rice");
    }
}

using Zaldetor.Model.Projects.PDRP;
using Zaldetor.Web.UI.Commons.Client.CFT.BaseComponents;

namespace Zaldetor.Web.UI.Auditor.Client.Shared.GHG;

/// <summary>
/// Base of the baseline and project GHG quantification drawers: the plan and claim they show, on top of the GHG
/// drawers' open state, closing and address change.
/// </summary>
public class BaseGHGComponent : CFTBaseComponent
{
    public ProjectDesignReviewPlan ProjectDesignReviewPlan { get; set; } = new();

    public string ClaimId { get; set; }
}

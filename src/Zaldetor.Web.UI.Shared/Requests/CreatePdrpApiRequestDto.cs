/*
 * Wraps a full project design review plan for creation.
 */
using Zaldetor.Model.Projects.PDRP;

namespace Zaldetor.Web.UI.Shared.Requests;

public class CreatePdrpApiRequestDto
{
    public ProjectDesignReviewPlan Pdrp { get; set; }
}

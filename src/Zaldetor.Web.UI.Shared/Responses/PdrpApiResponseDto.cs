/*
 * Wraps one ProjectDesignReviewPlan as Pdrp, plus the inherited error fields.
 */
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Model.Projects.PDRP;

namespace Zaldetor.Web.UI.Shared.Responses;

public class PdrpApiResponseDto : ApiResponseDto
{
    public ProjectDesignReviewPlan Pdrp { get; set; }
}

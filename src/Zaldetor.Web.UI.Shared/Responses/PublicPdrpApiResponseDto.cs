/*
 * Wraps one ProjectDesignReviewPlan as Pdrp, the same shape as PdrpApiResponseDto.
 */
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Model.Projects.PDRP;

namespace Zaldetor.Web.UI.Shared.Responses;

public class PublicPdrpApiResponseDto : ApiResponseDto
{
    public ProjectDesignReviewPlan Pdrp { get; set; }
}

/*
 * Bundles one ProjectInterestNote, one ProjectDesignReviewPlan as Pdrp and a Measurement list, all
 * null until assigned, plus the inherited error fields.
 */
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Model.Projects.PIN;
using Zaldetor.Model.Projects.PDRP;
using Zaldetor.Model.Measurements;

namespace Zaldetor.Web.UI.Shared.Responses;

public class FCRUApiResponseDto : ApiResponseDto
{
    public ProjectInterestNote ProjectInterestNote { get; set; }
    public ProjectDesignReviewPlan Pdrp { get; set; }
    public List<Measurement> Measurements { get; set; }
}

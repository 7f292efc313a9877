/*
 * Splits ProjectOwnerInterestApplication entries into three lists, Submitted, Approved and
 * Rejected, each null until set, plus one TotalCount set on its own.
 */
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Model.Applications.Interest;

namespace Zaldetor.Web.UI.Shared.Responses;

public class PIAFsSeparatedApiResponseDto : ApiResponseDto
{
    public List<ProjectOwnerInterestApplication> Submitted { get; set; }
    public List<ProjectOwnerInterestApplication> Approved { get; set; }
    public List<ProjectOwnerInterestApplication> Rejected { get; set; }
    public int TotalCount { get; set; }
}

/*
 * Wraps one ProjectOwnerInterestApplication as ProjectInterestApp, plus the inherited error
 * fields.
 */
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Model.Applications.Interest;

namespace Zaldetor.Web.UI.Shared.Responses;

public class PIAFApiResponseDto : ApiResponseDto
{
    public ProjectOwnerInterestApplication ProjectInterestApp { get; set; }
}

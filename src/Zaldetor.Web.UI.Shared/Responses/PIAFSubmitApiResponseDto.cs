/*
 * Same shape as PIAFApiResponseDto: one ProjectOwnerInterestApplication as ProjectInterestApp.
 */
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Model.Applications.Interest;

namespace Zaldetor.Web.UI.Shared.Responses;

public class PIAFSubmitApiResponseDto : ApiResponseDto
{
    public ProjectOwnerInterestApplication ProjectInterestApp { get; set; }
}

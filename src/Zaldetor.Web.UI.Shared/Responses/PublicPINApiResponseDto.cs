/*
 * Wraps one ProjectInterestNote, with the same shape as PINApiResponseDto.
 */
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Model.Projects.PIN;

namespace Zaldetor.Web.UI.Shared.Responses;

public class PublicPINApiResponseDto : ApiResponseDto
{
    public ProjectInterestNote ProjectInterestNote { get; set; }
}

/*
 * Carries one string Value alongside the inherited error fields.
 */
using Zaldetor.Web.UI.Shared.Responses.Base;

namespace Zaldetor.Web.UI.Shared.Responses;

public class StringApiResponseDto : ApiResponseDto
{
    public string Value { get; set; }
}

/*
 * Files, a string-to-string dictionary, starts empty rather than null.
 */
using Zaldetor.Web.UI.Shared.Responses.Base;

namespace Zaldetor.Web.UI.Shared.Responses;

public class CopyPinPdrpApiResponseDto : ApiResponseDto
{
    public Dictionary<string, string> Files { get; set; } = new();
}

/*
 * Carries one Path string; same shape as FilePathApiResponseDto.
 */
using Zaldetor.Web.UI.Shared.Responses.Base;

namespace Zaldetor.Web.UI.Shared.Responses;

public class FilePinApiResponseDto : ApiResponseDto
{
    public string Path { get; set; }
}

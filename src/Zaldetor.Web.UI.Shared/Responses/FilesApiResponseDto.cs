/*
 * Files is a list of byte arrays that starts empty rather than null.
 */
using Zaldetor.Web.UI.Shared.Responses.Base;

namespace Zaldetor.Web.UI.Shared.Responses;

public class FilesApiResponseDto : ApiResponseDto
{
    public List<byte[]> Files { get; set; } = new();
}

/*
 * Carries raw file bytes with a file name and content type; ValidationReportApiResponseDto extends
 * it.
 */
using Zaldetor.Web.UI.Shared.Responses.Base;

namespace Zaldetor.Web.UI.Shared.Responses;

public class FileApiResponseDto : ApiResponseDto
{
    public byte[] Content { get; set; }
    public string FileName { get; set; }
    public string ContentType { get; set; }
}

namespace Zaldetor.Web.UI.Shared.Responses.Base;

/// <summary>
/// Base of every API response: an empty ErrorCode means the call succeeded.
/// </summary>
public class ApiResponseDto
{
    public string ErrorCode { get; set; }
    public string Message { get; set; }
    public bool IsSuccess => string.IsNullOrEmpty(ErrorCode);
}

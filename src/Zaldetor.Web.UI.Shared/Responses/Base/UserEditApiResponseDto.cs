/*
 * Adds no members: only the inherited ErrorCode, Message and IsSuccess.
 */
namespace Zaldetor.Web.UI.Shared.Responses.Base;

public class UserEditApiResponseDto : ApiResponseDto
{
}

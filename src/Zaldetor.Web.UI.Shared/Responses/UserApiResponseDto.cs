/*
 * Wraps one user whose type T the caller chooses, plus the inherited error fields.
 */
using Zaldetor.Web.UI.Shared.Responses.Base;

namespace Zaldetor.Web.UI.Shared.Responses;

public class UserApiResponseDto<T> : ApiResponseDto
{
    public T User { get; set; }
}

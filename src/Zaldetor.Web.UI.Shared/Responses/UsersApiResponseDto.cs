/*
 * Carries a list of T, chosen by the caller, null until assigned.
 */
using Zaldetor.Web.UI.Shared.Responses.Base;

namespace Zaldetor.Web.UI.Shared.Responses;

public class UsersApiResponseDto<T> : ApiResponseDto
{
    public List<T> Users { get; set; }
}

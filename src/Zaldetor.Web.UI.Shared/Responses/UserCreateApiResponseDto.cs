/*
 * Holds a UserId string and a Password string, plus the inherited error fields.
 */
using Zaldetor.Web.UI.Shared.Responses.Base;

namespace Zaldetor.Web.UI.Shared.Responses;

public class UserCreateApiResponseDto : ApiResponseDto
{
    public string UserId { get; set; }
    public string Password { get; set; }
}

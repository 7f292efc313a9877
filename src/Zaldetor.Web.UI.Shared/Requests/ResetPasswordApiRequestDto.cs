/*
 * Holds a username, an email address and a host URL.
 */
namespace Zaldetor.Web.UI.Shared.Requests;

public class ResetPasswordApiRequestDto
{
    public string Username { get; set; }
    public string Email { get; set; }
    public string HostUrl { get; set; }
}

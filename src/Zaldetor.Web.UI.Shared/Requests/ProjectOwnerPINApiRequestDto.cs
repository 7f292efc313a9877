/*
 * Carries a single ProjectOwnerId string and nothing else.
 */
namespace Zaldetor.Web.UI.Shared.Requests;

public class ProjectOwnerPINApiRequestDto
{
    public string ProjectOwnerId { get; set; }
}

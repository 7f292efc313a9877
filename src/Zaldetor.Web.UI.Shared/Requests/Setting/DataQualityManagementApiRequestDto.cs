/*
 * Carries a single Id string and nothing else.
 */
namespace Zaldetor.Web.UI.Shared.Requests.Setting;

public class DataQualityManagementApiRequestDto
{
    public string Id { get; set; }
}

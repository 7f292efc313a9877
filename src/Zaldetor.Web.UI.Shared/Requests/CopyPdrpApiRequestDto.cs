/*
 * Carries only the ID of the old Pdrp.
 */
namespace Zaldetor.Web.UI.Shared.Requests;

public class CopyPdrpApiRequestDto
{
    public string OldPdrpId { get; set; }
}

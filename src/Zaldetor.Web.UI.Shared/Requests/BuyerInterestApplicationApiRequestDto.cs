/*
 * Identifies a single buyer interest application by its ID.
 */
namespace Zaldetor.Web.UI.Shared.Requests;

public class BuyerInterestApplicationApiRequestDto
{
    public string ApplicationId { get; set; }
}

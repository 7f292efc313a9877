/*
 * Identifies one item by Id and PartitionId, both plain strings.
 */
namespace Zaldetor.Web.UI.Shared.Requests;

public class PdrpApiRequestDto
{
    public string Id { get; set; }
    public string PartitionId { get; set; }
}

/*
 * Selects by a ProjectId and a PartitionId, both plain strings.
 */
namespace Zaldetor.Web.UI.Shared.Requests;

public class PINForProjectApiRequestDto
{
    public string ProjectId { get; set; }
    public string PartitionId { get; set; }
}

/*
 * One key-value pair to apply to a section of a note, which is located by ID and partition, with a
 * nullable list index and a flag to reset the project contract.
 */
namespace Zaldetor.Web.UI.Shared.Requests;

public class EditPinApiRequestDto
{
    public string Id { get; set; }
    public string PartitionId { get; set; }
    public KeyValuePair<string, object> Data { get; set; }
    public string Section { get; set; }
    public bool IsResetProjectContract { get; set; }
    public int? Index { get; set; }
}

/*
 * A status-tracked list of property owner parties with an Empty flag.
 */
namespace Zaldetor.Model.Projects.PIN;

public class PropertyOwnerList : CommonProjectInterestNoteEntity
{
    public List<ProjectPartyInformation> Parties { get; set; } = new();
    public bool Empty { get; set; }
}

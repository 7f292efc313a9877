/*
 * A status-tracked list of role entries with a flag that marks it empty.
 */
namespace Zaldetor.Model.Projects.PIN;

public class ProjectPartiesList : CommonProjectInterestNoteEntity
{
    public List<ProjectRoleInformation> Parties { get; set; } = new();
    public bool Empty { get; set; }
}

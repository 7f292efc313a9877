/*
 * Role information extended with an Empty flag and a nested proponent record, created empty.
 */
namespace Zaldetor.Model.Projects.PIN;

public class ProjectPartyInformation : ProjectRoleInformation
{
    public bool Empty { get; set; }
    public ProjectProponent ProjectProponent { get; set; } = new();
}

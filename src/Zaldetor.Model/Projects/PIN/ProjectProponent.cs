/*
 * Role information extended with entity details: an is-entity flag, an entity name and a business
 * number.
 */
namespace Zaldetor.Model.Projects.PIN;

public class ProjectProponent : ProjectRoleInformation
{
    public bool Empty { get; set; }
    public bool IsEntity { get; set; }
    public string EntityName { get; set; }
    public string BusinessNumber { get; set; }
}

/*
 * Pairs a project ID with a program manager ID under its own record ID.
 */
namespace Zaldetor.Model.Projects;

public class ProjectPMAccess
{
    public string Id { get; set; }
    public string ProjectId { get; set; }
    public string ProgramManagerId { get; set; }
}

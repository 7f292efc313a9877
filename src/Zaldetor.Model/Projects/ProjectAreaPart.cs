/*
 * A named area part linked to a project by ID.
 */
namespace Zaldetor.Model.Projects;

public class ProjectAreaPart
{
    public string Id { get; set; }
    public string ProjectId { get; set; }
    public string Name { get; set; }
}

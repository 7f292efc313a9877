/*
 * Practices, entity and location texts kept as separate title parts.
 */
namespace Zaldetor.Model.Projects;

public class ProjectTitleComponents
{
    public string Practices { get; set; }
    public string Entity { get; set; }
    public string Location { get; set; }
}

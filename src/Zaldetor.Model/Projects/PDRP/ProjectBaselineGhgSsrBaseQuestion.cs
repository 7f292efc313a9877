/*
 * A titled group of questions, used for each source and sink list.
 */
namespace Zaldetor.Model.Projects.PDRP;

public class ProjectBaselineGhgSsrBaseQuestion
{
    public string Title { get; set; }
    public List<ProjectBaselineGhgSsrQuestion> Questions { get; set; } = new();
}

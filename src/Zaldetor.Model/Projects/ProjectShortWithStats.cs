/*
 * Adds title components, created empty, to the compact project view.
 */
namespace Zaldetor.Model.Projects;

public class ProjectShortWithStats : ProjectShort
{
    public ProjectTitleComponents TitleComponents { get; set; } = new();
}

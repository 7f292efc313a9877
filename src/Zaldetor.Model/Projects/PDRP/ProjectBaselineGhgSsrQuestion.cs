/*
 * One numbered question with a description, a justification and an included flag.
 */
namespace Zaldetor.Model.Projects.PDRP;

public class ProjectBaselineGhgSsrQuestion
{
    public int Id { get; set; }
    public string Description { get; set; }
    public string Justification { get; set; }
    public bool Included { get; set; }
}

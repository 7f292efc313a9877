/*
 * A question string and its response string.
 */
namespace Zaldetor.Model.Projects.PDRP;

public class FormQuestion
{
    public string Question { get; set; }
    public string Response { get; set; }
}

/*
 * One selectable option: a code, its display content and an input text.
 */
namespace Zaldetor.Model.Projects.PIN;

public class SelectChoice
{
    public string Code { get; set; }
    public string Content { get; set; }
    public string Input { get; set; }
}

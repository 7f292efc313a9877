/*
 * A named element with an active flag; Formula records name one through Element.
 */
namespace Zaldetor.Model.Elements;

public class Element
{
    public string Id { get; set; }
    public string Name { get; set; }
    public bool IsActive { get; set; }
}

/*
 * One Sdg option: code, title, description and display colour.
 */
namespace Zaldetor.Model.Projects.PIN;

public class SdgChoice
{
    public string Code { get; set; }
    public string Title { get; set; }
    public string Description { get; set; }
    public string Color { get; set; }
}

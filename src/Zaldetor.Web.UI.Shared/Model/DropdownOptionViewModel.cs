/*
 * A key and display text pair for one dropdown option.
 */
namespace Zaldetor.Web.UI.Shared.Model;

public class DropdownOptionViewModel
{
    public string Key { get; set; }
    public string Text { get; set; }
}

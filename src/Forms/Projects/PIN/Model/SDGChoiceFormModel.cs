/*
 * Holds one selectable choice: its code, title, description, display color and whether the user
 * picked it.
 */
namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Model
{
    public class SdgChoiceFormModel
    {
        public string Code { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string Color { get; set; }
        public bool IsSelected { get; set; }
    }
}

/*
 * One field listed for bulk upload, with its id, name and selection flag.
 */
namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Model;

public class ProjectAreaBulkFileUpload
{
    public string Id { get; set; }
    public string FieldName { get; set; }
    public bool IsSelected { get; set; }
}

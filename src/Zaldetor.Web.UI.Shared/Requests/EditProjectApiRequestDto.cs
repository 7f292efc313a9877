/*
 * Wraps one project record for editing.
 */
using Zaldetor.Model.Projects;

namespace Zaldetor.Web.UI.Shared.Requests;

public class EditProjectApiRequestDto
{
    public Project Project { get; set; }
}

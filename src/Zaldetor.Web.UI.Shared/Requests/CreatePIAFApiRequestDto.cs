/*
 * A project owner interest application sent with its project area file held in memory.
 */
using Zaldetor.Model.Applications.Interest;
using Zaldetor.Web.UI.Shared.Model;

namespace Zaldetor.Web.UI.Shared.Requests;

public class CreatePIAFApiRequestDto
{
    public ProjectOwnerInterestApplication ProjectInterestApp { get; set; }
    public FileStreamDto ProjectAreaFile { get; set; }
}

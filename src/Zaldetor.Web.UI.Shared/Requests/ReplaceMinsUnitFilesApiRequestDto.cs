/*
 * Holds an old file name, a new file name and one FileStreamDto.
 */
using Zaldetor.Web.UI.Shared.Model;

namespace Zaldetor.Web.UI.Shared.Requests;

public class ReplaceMinsUnitFilesApiRequestDto
{
    public string OldFileName { get; set; }
    public string NewFileName { get; set; }
    public FileStreamDto File { get; set; }
}

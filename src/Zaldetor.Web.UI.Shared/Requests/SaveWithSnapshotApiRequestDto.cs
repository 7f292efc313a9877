/*
 * Pairs a Path string with one FileStreamDto, both null until set.
 */
using Zaldetor.Web.UI.Shared.Model;

namespace Zaldetor.Web.UI.Shared.Requests;

public class SaveWithSnapshotApiRequestDto
{
    public string Path { get; set; }
    public FileStreamDto File { get; set; }
}

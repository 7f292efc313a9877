/*
 * Holds a Path, a list of BlobVersioned snapshots and one BlobVersioned File, all null until
 * assigned.
 */
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Web.UI.Shared.Model;

namespace Zaldetor.Web.UI.Shared.Responses;

public class FileSnapshotApiResponseDto : ApiResponseDto
{
    public string Path { get; set; }
    public List<BlobVersioned> Snapshots { get; set; }
    public BlobVersioned File { get; set; }
}

/*
 * Carries a list of BlobVersioned entries, null until assigned.
 */
using Zaldetor.Web.UI.Shared.Model;

namespace Zaldetor.Web.UI.Shared.Requests;

public class SnapshotsApiRequestDto
{
    public List<BlobVersioned> Snapshots { get; set; }
}

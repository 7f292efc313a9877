/*
 * A dairy assessment record: id, status, index, fields list, the dairy input and its computed
 * result.
 */
using Zaldetor.Model.CFT.Misc;

namespace Zaldetor.Model.CFT.Dairys;

public class DairyGhg
{
    public string Id { get; set; }
    public string Status { get; set; }
    public int GhgIndex { get; set; }
    public List<GhgField> Fields { get; set; } = new();
    public DairyData DairyData { get; set; } = new();
    public DairyResult DairyResult { get; set; } = new();
}

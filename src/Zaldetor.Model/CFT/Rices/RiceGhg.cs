/*
 * Wraps one rice assessment's inputs and result with an id, status, index, field list and an
 * irrigation-not-applicable flag.
 */
using Zaldetor.Model.CFT.Misc;

namespace Zaldetor.Model.CFT.Rices;

public class RiceGhg
{
    public string Id { get; set; }
    public string Status { get; set; }
    public int GhgIndex { get; set; }
    public bool IrrigationNotApplicable { get; set; }
    public List<GhgField> Fields { get; set; } = new();
    public RiceData RiceData { get; set; } = new();
    public RiceResult RiceResult { get; set; } = new();
}

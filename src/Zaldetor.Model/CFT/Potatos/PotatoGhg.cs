/*
 * Wraps one potato assessment's inputs and result with an id, status, index, field list and a flag
 * marking irrigation as not applicable.
 */
using Zaldetor.Model.CFT.Misc;

namespace Zaldetor.Model.CFT.Potatos;

public class PotatoGhg
{
    public string Id { get; set; }
    public string Status { get; set; }
    public int GhgIndex { get; set; }
    public bool IrrigationNotApplicable { get; set; }
    public List<GhgField> Fields { get; set; } = new();
    public PotatoData PotatoData { get; set; } = new();
    public PotatoResult PotatoResult { get; set; } = new();
}

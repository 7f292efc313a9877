/*
 * A beef assessment record holding its fields list, input data and computed result under an id,
 * status and index.
 */
using Zaldetor.Model.CFT.Misc;

namespace Zaldetor.Model.CFT.Beefs;

public class BeefGhg
{
    public string Id { get; set; }
    public string Status { get; set; }
    public int GhgIndex { get; set; }
    public List<GhgField> Fields { get; set; } = new();
    public BeefData BeefData { get; set; } = new();
    public BeefResult BeefResult { get; set; } = new();
}

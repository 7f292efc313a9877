/*
 * One herd phase: a double animal count, with phase length and dry matter intake as quantities.
 */
using Zaldetor.Model.CFT.Misc;

namespace Zaldetor.Model.CFT.OtherLivestock;

public class HerdSections
{
    public string phase { get; set; }
    public double animals { get; set; }
    public Common length_of_phase { get; set; } = new();
    public Common dry_matter_intake { get; set; } = new();
}

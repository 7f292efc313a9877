/*
 * Dairy summary: the GhgResults total list plus an emissions_per_fpcm string list.
 */
using Zaldetor.Model.CFT.Misc;

namespace Zaldetor.Model.CFT.Dairys;

public class DairySummary : GhgResults
{
    public List<string> emissions_per_fpcm { get; set; } = new();
}

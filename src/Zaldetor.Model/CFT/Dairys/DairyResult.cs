/*
 * Computed dairy output: farm identifier, a DairySummary, and emission rows that include per-fpcm
 * totals.
 */
using Zaldetor.Model.CFT.Misc;

namespace Zaldetor.Model.CFT.Dairys;

public class DairyResult
{
    public FarmResult farm { get; set; } = new();
    public DairySummary summary { get; set; } = new();
    public List<DairyTotalEmission> total_emissions { get; set; } = new();
}

/*
 * Computed beef output: farm identifier, summary emissions and a list of total emissions.
 */
using Zaldetor.Model.CFT.Misc;

namespace Zaldetor.Model.CFT.Beefs;

public class BeefResult
{
    public FarmResult farm { get; set; } = new();
    public BeefSummary summary { get; set; } = new();
    public List<BeefTotalEmission> total_emissions { get; set; } = new();
}

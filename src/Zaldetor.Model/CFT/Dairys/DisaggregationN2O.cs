/*
 * N2O amounts as string lists, in metric tonnes of N2O and of CO2e.
 */
namespace Zaldetor.Model.CFT.Dairys;

public class DisaggregationN2O
{
    public List<string> metric_tonnes_N2O { get; set; } = new();
    public List<string> metric_tonnes_CO2e { get; set; } = new();
}

/*
 * CO2 amounts as string lists, in metric tonnes of CO2 and of CO2e.
 */
namespace Zaldetor.Model.CFT.Dairys;

public class DisaggregationCO2
{
    public List<string> metric_tonnes_CO2 { get; set; } = new();
    public List<string> metric_tonnes_CO2e { get; set; } = new();
}

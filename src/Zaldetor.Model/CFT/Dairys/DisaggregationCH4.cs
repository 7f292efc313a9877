/*
 * CH4 amounts as string lists, in metric tonnes of CH4 and of CO2e.
 */
namespace Zaldetor.Model.CFT.Dairys;

public class DisaggregationCH4
{
    public List<string> metric_tonnes_CH4 { get; set; } = new();
    public List<string> metric_tonnes_CO2e { get; set; } = new();
}

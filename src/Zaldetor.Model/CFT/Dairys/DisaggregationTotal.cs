/*
 * Groups the CO2, N2O and CH4 breakdowns, each starting as a new instance.
 */
namespace Zaldetor.Model.CFT.Dairys;

public class DisaggregationTotal
{
    public DisaggregationCO2 CO2 { get; set; } = new();
    public DisaggregationN2O N2O { get; set; } = new();
    public DisaggregationCH4 CH4 { get; set; } = new();
}

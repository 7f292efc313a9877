/*
 * Potato result built from the shared Summary and TotalEmission types, whose total_CO2e is summed
 * directly as a number.
 */
using Zaldetor.Model.CFT.Misc;

namespace Zaldetor.Model.CFT.Potatos;

public class PotatoResult
{
    public FarmResult farm { get; set; } = new();
    public Summary summary { get; set; } = new();
    public List<TotalEmission> total_emissions { get; set; } = new();
}

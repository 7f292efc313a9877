using Zaldetor.Model.CFT.Misc;

namespace Zaldetor.Model.CFT.Potatos;

public class PotatoResult
{
    public GhgResults summary { get; set; } = new();
    public List<TotalEmission> total_emissions { get; set; } = new();
}

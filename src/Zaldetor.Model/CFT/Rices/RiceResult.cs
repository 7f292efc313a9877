using Zaldetor.Model.CFT.Misc;

namespace Zaldetor.Model.CFT.Rices;

public class RiceResult
{
    public GhgResults summary { get; set; } = new();
    public List<TotalEmission> total_emissions { get; set; } = new();
}

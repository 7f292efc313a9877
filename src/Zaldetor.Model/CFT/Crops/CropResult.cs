using Zaldetor.Model.CFT.Misc;

namespace Zaldetor.Model.CFT.Crops;

public class CropResult
{
    public GhgResults summary { get; set; } = new();
    public List<TotalEmission> total_emissions { get; set; } = new();
}

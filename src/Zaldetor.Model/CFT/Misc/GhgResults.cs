namespace Zaldetor.Model.CFT.Misc;

/// <summary>
/// Summary of a computed assessment: emissions in tonnes CO2e, as strings, the total first.
/// </summary>
public class GhgResults
{
    public List<string> emissions_total { get; set; } = new();
}

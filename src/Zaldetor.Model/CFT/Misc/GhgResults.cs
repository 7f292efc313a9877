namespace Zaldetor.Model.CFT.Misc;

/// <summary>
/// Summary of a computed assessment: its CO2e emissions as strings, the total first.
/// </summary>
public class GhgResults
{
    public List<string> emissions_total { get; set; } = new();
}

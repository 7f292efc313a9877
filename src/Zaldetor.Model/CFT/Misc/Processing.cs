/*
 * One processing step: _type string, int allocation, power source and notes.
 */
namespace Zaldetor.Model.CFT.Misc;

public class Processing
{
    public string _type { get; set; }
    public int allocation { get; set; }
    public string power_source { get; set; }
    public string notes { get; set; }
}

/*
 * An additive given to a herd section: type, dose with its unit, days and herd share.
 */
namespace Zaldetor.Model.CFT.Misc;

public class FeedAdditive
{
    public string herd_section { get; set; }
    public string type { get; set; }
    public double dose { get; set; }
    public string dose_unit { get; set; }
    public int days { get; set; }
    public double herd_section_percentage { get; set; }
}

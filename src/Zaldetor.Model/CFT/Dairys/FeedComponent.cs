/*
 * A dairy feed line for one herd section: item, region, certified flag, an int percentage and a
 * dry matter quantity.
 */
using Zaldetor.Model.CFT.Misc;

namespace Zaldetor.Model.CFT.Dairys;

public class FeedComponent
{
    public string herd_section { get; set; }
    public string item { get; set; }
    public string region { get; set; }
    public bool certified { get; set; }
    public int percentage { get; set; }
    public Common dry_matter { get; set; } = new();
}

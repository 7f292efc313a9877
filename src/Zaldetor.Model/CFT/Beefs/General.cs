/*
 * Beef-wide settings: the feed approach string and the grazing area quantity.
 */
using Zaldetor.Model.CFT.Misc;

namespace Zaldetor.Model.CFT.Beefs;

public class General
{
    public string feed_approach { get; set; }
    public Common grazing_area { get; set; } = new();
}

/*
 * Dairy-wide settings: feed approach string, int fertilisation approach and grazing area quantity.
 */
using Zaldetor.Model.CFT.Misc;

namespace Zaldetor.Model.CFT.Dairys;

public class General
{
    public string feed_approach { get; set; }
    public int fertilisation_approach { get; set; }
    public Common grazing_area { get; set; } = new();
}

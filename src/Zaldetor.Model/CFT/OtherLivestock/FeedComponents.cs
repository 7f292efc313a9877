/*
 * A herd section's int feed share for one simple crop product id.
 */
namespace Zaldetor.Model.CFT.OtherLivestock;

public class FeedComponents
{
    public string herd_section { get; set; }
    public string simple_crop_product_id { get; set; }
    public int percentage { get; set; }
}

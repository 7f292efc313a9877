/*
 * A buyer's order for a double volume within a project period, with a status string.
 */
namespace Zaldetor.Model.BuyerOrders;

public class BuyerOrder
{
    public string Id { get; set; }
    public string BuyerId { get; set; }
    public string ProjectPeriodId { get; set; }
    public string Status { get; set; }
    public double Volume { get; set; }
}

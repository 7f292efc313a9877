/*
 * A buyer's cart line: a double volume of one token type, keyed by project period and part.
 */
namespace Zaldetor.Model.BuyerCarts;

public class BuyerCart
{
    public string Id { get; set; }
    public string BuyerId { get; set; }
    public string ProjectPeriodId { get; set; }
    public string PartId { get; set; }
    public string TokenType { get; set; }
    public double Volume { get; set; }
}

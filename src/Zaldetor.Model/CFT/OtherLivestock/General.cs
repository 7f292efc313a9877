/*
 * General data for other livestock: int livestock type id and reporting year, name, co-product
 * flag and dry product quantity.
 */
using Zaldetor.Model.CFT.Misc;

namespace Zaldetor.Model.CFT.OtherLivestock;

public class General
{
    public int livestock_type_id { get; set; }
    public int reporting_year { get; set; }
    public string name { get; set; }
    public bool has_co_products { get; set; }
    public Common product_dry { get; set; } = new();
}

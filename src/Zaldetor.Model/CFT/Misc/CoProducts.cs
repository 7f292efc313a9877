/*
 * A named co-product with its int percentage of the main value.
 */
namespace Zaldetor.Model.CFT.Misc;

public class CoProducts
{
    public string name { get; set; }
    public int percentage_main_value { get; set; }
}

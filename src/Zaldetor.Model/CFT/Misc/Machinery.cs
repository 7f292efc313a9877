/*
 * One machinery entry: category, machine, fuel type, notes, a double operation count and an int
 * number of bales.
 */
namespace Zaldetor.Model.CFT.Misc;

public class Machinery
{
    public string category { get; set; }
    public double operations { get; set; }
    public string machinery { get; set; }
    public string fuel_type { get; set; }
    public string notes { get; set; }
    public int number_of_bales { get; set; }
}

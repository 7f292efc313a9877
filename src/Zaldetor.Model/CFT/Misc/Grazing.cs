/*
 * Grazing of a herd section: days as an int, hours and quality as doubles, and an int category.
 */
namespace Zaldetor.Model.CFT.Misc;

public class Grazing
{
    public string herd_section { get; set; }
    public int days { get; set; }
    public double hours { get; set; }
    public int category { get; set; }
    public double quality { get; set; }
}

/*
 * One named crop emission row. The gases are strings but the three totals are doubles, unlike the
 * beef and dairy rows.
 */
namespace Zaldetor.Model.CFT.Misc;

public class TotalEmission
{
    public string name { get; set; }
    public string CO2 { get; set; }
    public string N2O { get; set; }
    public string CH4 { get; set; }
    public double total_CO2e { get; set; }
    public double total_CO2e_per_area { get; set; }
    public double total_CO2e_per_product { get; set; }
}

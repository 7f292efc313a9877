/*
 * One named dairy emission row, all strings, that adds a per-fpcm total to the beef row's fields.
 */
namespace Zaldetor.Model.CFT.Dairys;

public class DairyTotalEmission
{
    public string name { get; set; }
    public string CO2 { get; set; }
    public string N2O { get; set; }
    public string CH4 { get; set; }
    public string total_CO2e { get; set; }
    public string total_CO2e_per_fpcm { get; set; }
}

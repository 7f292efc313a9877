/*
 * Herd rates and ages are nullable doubles, so an unset value stays null rather than becoming
 * zero.
 */
namespace Zaldetor.Model.CFT.Beefs;

public class HerdCharacteristics
{
    public double? age_first_calving { get; set; }
    public double? calving_interval { get; set; }
    public double? calving_rate { get; set; }
    public double? replacement_rate { get; set; }
    public double? time_to_slaughter { get; set; }
}

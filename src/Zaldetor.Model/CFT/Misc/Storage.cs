/*
 * One storage entry: temperature and time as quantities, two double cipc values, power sources for
 * storing, loading and unloading, an int allocation, and notes.
 */
namespace Zaldetor.Model.CFT.Misc;

public class Storage
{
    public Common temperature { get; set; } = new();
    public Common time { get; set; } = new();
    public double cipc_application { get; set; }
    public double cipc_dose { get; set; }
    public string storage_power_source { get; set; }
    public string store_loading_power_source { get; set; }
    public string unloading_power_source { get; set; }
    public int stored_allocation { get; set; }
    public string notes { get; set; }
}

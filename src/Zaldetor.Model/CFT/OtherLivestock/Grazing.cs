/*
 * Grazing of a herd section: a has_grazing flag with int type, quality and percentage.
 */
namespace Zaldetor.Model.CFT.OtherLivestock;

public class Grazing
{
    public string herd_section { get; set; }
    public int type { get; set; }
    public int quality { get; set; }
    public bool has_grazing { get; set; }
    public int percentage { get; set; }
}

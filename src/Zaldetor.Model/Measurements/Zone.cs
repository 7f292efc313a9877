/*
 * A zone polygon inherited from ZoneArea, with its cell polygons and excluded areas.
 */
namespace Zaldetor.Model.Measurements;

public class Zone : ZoneArea
{
    public List<ZoneArea> Cells { get; set; } = new();
    public List<ZoneArea> ExcludedArea { get; set; } = new();
}

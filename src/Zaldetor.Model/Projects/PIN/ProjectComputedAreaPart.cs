/*
 * One boundary part: the source file name, its computed area and its coordinate list.
 */
using Zaldetor.Model.Misc;

namespace Zaldetor.Model.Projects.PIN;

public class ProjectComputedAreaPart
{
    public string OriginFileName { get; set; }
    public double ComputedArea { get; set; }
    public List<Coordinate> Coordinates { get; set; } = new();
}

/*
 * One boundary shape held in two polygon forms, with its area, source and source update time.
 */
using Zaldetor.Model.Misc;
using Microsoft.Azure.Cosmos.Spatial;

namespace Zaldetor.Model.Projects;

public class ProjectAreaFieldBoundaries
{
    /// <summary>
    /// BoundariesPolygon starts as an empty instance, while Boundaries starts null until it is set.
    /// </summary>
    public GeoPolygon BoundariesPolygon { get; set; } = new();
    public Polygon Boundaries { get; set; }
    public double Area { get; set; }
    public string Source { get; set; }
    public long SourceUpdatedAt { get; set; }
}

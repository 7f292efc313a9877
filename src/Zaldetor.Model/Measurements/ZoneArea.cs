using Zaldetor.Model.Misc;
using Microsoft.Azure.Cosmos.Spatial;

namespace Zaldetor.Model.Measurements;

/// <summary>
/// A polygon of a measured zone: as stored (BoundariesPolygon) and as rebuilt for use (Boundaries).
/// </summary>
public class ZoneArea
{
    public GeoPolygon BoundariesPolygon { get; set; } = new();
    public Polygon Boundaries { get; set; }
}

using LatLngLiteral = GoogleMapsComponents.Maps.LatLngLiteral;
using Microsoft.Azure.Cosmos.Spatial;

namespace Zaldetor.Web.UI.Shared;

/// <summary>
/// Turns stored polygon coordinates (rings of [longitude, latitude]) into a spatial Polygon, and a Polygon into map points.
/// </summary>
public static class PolygonUtils
{
    public static Polygon? MapToPolygon(List<List<List<double>>> coordinates)
    {
        var rings = coordinates?
            .Where(ring => ring.Count >= 4)
            .Select(ring => new LinearRing(ring.Select(p => new Position(p[0], p[1])).ToList()))
            .ToList();

        return rings == null || rings.Count == 0 ? null : new Polygon(rings);
    }

    public static List<LatLngLiteral> ToGoogleCoordinates(this Polygon polygon)
    {
        return polygon?.Rings.FirstOrDefault()?.Positions
            .Select(p => new LatLngLiteral(p.Latitude, p.Longitude))
            .ToList() ?? new List<LatLngLiteral>();
    }
}

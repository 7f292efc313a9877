/*
 * Computes the area enclosed by a map path on a sphere of the Earth's equatorial radius, and
 * converts square metres to acres.
 */
using GoogleMapsComponents.Maps;
using Zaldetor.Web.UI.Shared.Geometry;

namespace Zaldetor.Web.UI.Shared;

public static class AreaComputationExtensions
{
    /// <summary>
    /// The equatorial radius in metres, used for every result.
    /// </summary>
    private const double EarthRadius = 6378137;

    /// <summary>Area enclosed by a closed path on the sphere, in square metres.</summary>
    public static double SquareMeters(this List<LatLngLiteral> path)
    {
        // Fewer than three points enclose no area, and a null path is treated the same way, so
        // both return 0.
        if (path == null || path.Count < 3)
            return 0;
        double total = 0;
        // Starting from the last point closes the ring, so the path need not repeat its first
        // point; a repeated point adds a zero-length edge that contributes nothing.
        var prev = path[^1];
        // The tangent of half the colatitude feeds the per-edge term below.
        var prevTanLat = Math.Tan((Math.PI / 2 - ToRad(prev.Lat)) / 2);
        var prevLng = ToRad(prev.Lng);
        foreach (var point in path)
        {
            var tanLat = Math.Tan((Math.PI / 2 - ToRad(point.Lat)) / 2);
            var lng = ToRad(point.Lng);
            var t = tanLat * prevTanLat;
            var dLng = lng - prevLng;
            // Each edge adds the signed area of the triangle it forms with the pole. Summed around
            // the ring, the parts outside the shape cancel.
            total += 2 * Math.Atan2(t * Math.Sin(dLng), 1 + t * Math.Cos(dLng));
            prevTanLat = tanLat;
            prevLng = lng;
        }
        // Abs removes the sign set by the winding direction. Multiplying by the radius squared
        // turns the angular excess into square metres.
        return Math.Abs(total * EarthRadius * EarthRadius);
    }

    /// <summary>
    /// Delegates to the converter so both places use the same acre constant.
    /// </summary>
    public static double ToAcres(double squareMeters) => AreaUnitConverter.SqmToAcre(squareMeters);

    private static double ToRad(double degrees) => degrees * Math.PI / 180;
}

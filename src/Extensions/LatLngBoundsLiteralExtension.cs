/*
 * Grows a latitude/longitude box so that it also contains the given point, and moves each edge
 * only outward. Example: with South 10 and North 20, latitude 25 moves North to 25 and leaves
 * South at 10.
 */
using GoogleMapsComponents.Maps;

namespace Zaldetor.Web.UI.Commons.Client.Extensions
{
    public static class LatLngBoundsLiteralExtension
    {
        public static void Fit(this LatLngBoundsLiteral bounds, double latitude, double longitude)
        {
            if (latitude < bounds.South)
            {
                bounds.South = latitude;
            }

            if (latitude > bounds.North)
            {
                bounds.North = latitude;
            }

            if (longitude > bounds.East)
            {
                bounds.East = longitude;
            }

            if (longitude < bounds.West)
            {
                bounds.West = longitude;
            }
        }
    }
}

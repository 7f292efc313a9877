using GoogleMapsComponents.Maps;

namespace Zaldetor.Web.UI.Commons.Client.Import.ShapefileParser;

public static class ShapeFileReader
{
    /// <summary>
    /// The centre of a set of positions: the mean of their unit vectors on the sphere, turned back into latitude and longitude.
    /// A closed ring's last position repeats its first and is counted once.
    /// </summary>
    public static LatLngLiteral GetCentralGeoCoordinate(List<LatLngLiteral> coordinates)
    {
        if (coordinates.Count > 2 && coordinates[0].Lat == coordinates[^1].Lat && coordinates[0].Lng == coordinates[^1].Lng)
        {
            coordinates = coordinates.SkipLast(1).ToList();
        }

        if (coordinates.Count == 1)
        {
            return coordinates[0];
        }

        double x = 0, y = 0, z = 0;
        foreach (var c in coordinates)
        {
            var lat = c.Lat * Math.PI / 180;
            var lng = c.Lng * Math.PI / 180;
            x += Math.Cos(lat) * Math.Cos(lng);
            y += Math.Cos(lat) * Math.Sin(lng);
            z += Math.Sin(lat);
        }

        x /= coordinates.Count;
        y /= coordinates.Count;
        z /= coordinates.Count;
        return new LatLngLiteral
        {
            Lat = Math.Atan2(z, Math.Sqrt(x * x + y * y)) * 180 / Math.PI,
            Lng = Math.Atan2(y, x) * 180 / Math.PI
        };
    }
}

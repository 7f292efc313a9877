/*
 * Turns uploaded KML or shapefile bytes into boundary point lists, and finds the centre point of
 * such a list. Both parsers read the whole byte array from memory. Both swap the source's
 * longitude-first coordinate order into LatLngLiteral's latitude-first order.
 */
using System.Globalization;
using System.Xml.Linq;
using GoogleMapsComponents.Maps;
using NetTopologySuite.Geometries;
using NetTopologySuite.IO.Esri.Shp;

namespace Zaldetor.Web.UI.Commons.Client.Import.ShapefileParser;

/// <summary>Reads field boundaries (outer rings) from .kml and .shp files.</summary>
public static class ShapeFileReader
{
    public static List<BoundariesFormModel> ParseKMLFile(byte[] file)
    {
        var document = XDocument.Load(new MemoryStream(file));
        return document.Descendants()
            .Where(e => e.Name.LocalName == "coordinates" && !e.Ancestors().Any(a => a.Name.LocalName == "innerBoundaryIs"))
            .Select(e => new BoundariesFormModel
            {
                Coordinates = e.Value.Split((char[])null, StringSplitOptions.RemoveEmptyEntries)
                    .Select(t => t.Split(','))
                    .Select(p => new LatLngLiteral(double.Parse(p[1], CultureInfo.InvariantCulture), double.Parse(p[0], CultureInfo.InvariantCulture)))
                    .ToList()
            })
            .Where(b => b.Coordinates.Count > 0)
            .ToList();
    }

    public static List<BoundariesFormModel> ParseShapeFile(byte[] file)
    {
        var result = new List<BoundariesFormModel>();
        using var reader = Shp.OpenRead(new MemoryStream(file));
        while (reader.Read())
        {
            var geometry = reader.Geometry;
            // A multi-part geometry gives one boundary per part. A part that is not a polygon adds
            // all its points as they are.
            for (var i = 0; i < geometry.NumGeometries; i++)
            {
                var ring = geometry.GetGeometryN(i) is NetTopologySuite.Geometries.Polygon polygon ? polygon.ExteriorRing : geometry.GetGeometryN(i);
                result.Add(new BoundariesFormModel { Coordinates = ring.Coordinates.Select(c => new LatLngLiteral(c.Y, c.X)).ToList() });
            }
        }
        return result;
    }

    /// <summary>
    /// The centre of a set of positions: the mean of their unit vectors on the sphere, turned back into latitude and longitude.
    /// A closed ring's last position repeats its first and is counted once.
    /// </summary>
    public static LatLngLiteral GetCentralGeoCoordinate(List<LatLngLiteral> coordinates)
    {
        // The check needs more than 2 points, so a two-point list with matching ends keeps both.
        // An empty list skips every branch, divides 0 by 0, and returns NaN coordinates.
        if (coordinates.Count > 2 && coordinates[0].Lat == coordinates[^1].Lat && coordinates[0].Lng == coordinates[^1].Lng)
        {
            // This builds a new list, so the caller's list is left unchanged.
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

        // Averaging unit vectors handles the ±180° seam. For example, equator points at 179° and
        // -179° give 180°, not 0°.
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

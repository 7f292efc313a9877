/*
 * Turns an uploaded CSV byte array into map coordinates, one per line, reading only the text
 * before the first "\r\n\r" sequence.
 */
using System.Globalization;
using GoogleMapsComponents.Maps;

namespace Zaldetor.Web.UI.Commons.Client.Import;

public static class PathImporter
{
    public static async Task<List<LatLngLiteral>> ParsePathToCoordinates(byte[] file)
    {
        List<LatLngLiteral> resp = new List<LatLngLiteral>();
        using var reader = new StreamReader(new MemoryStream(file));
        
        var content = await reader.ReadToEndAsync();
        var rows = content.Split("\r\n\r")[0].Split("\n");
        foreach (var row in rows)
        {
            var items = row.Split(",");
            // Three-field rows ignore the first field and pass the third value before the second,
            // so "id,10.5,45.2" gives (45.2, 10.5).
            if (items.Count() == 3 && items[1] != null && items[2] != null)
            {
                resp.Add(new LatLngLiteral(Convert.ToDouble(items[2], CultureInfo.InvariantCulture), Convert.ToDouble(items[1], CultureInfo.InvariantCulture)));
            }
            else if (items.Count() == 2 && items[0] != null && items[1] != null && !items[0].Contains("Latitude") && !items[1].Contains("Longitude"))
                resp.Add(new LatLngLiteral(Convert.ToDouble(items[0], CultureInfo.InvariantCulture), Convert.ToDouble(items[1], CultureInfo.InvariantCulture)));
        }

        return resp;
    }
}

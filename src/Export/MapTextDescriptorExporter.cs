/*
 * Writes zones as a line-based text descriptor in two sections. The first section gives each
 * zone's header lines and boundary points. The second, headed "Cells", lists every cell of every
 * zone with a running number and its boundary points. Both sections convert boundaries through
 * PolygonUtils.ToGoogleCoordinates and write one "lat,lng" pair per line.
 */
using Zaldetor.Model.Measurements;
using Zaldetor.Web.UI.Shared;
using GoogleMapsComponents.Maps;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Zaldetor.Web.UI.Commons.Client.Export
{
    public class MapTextDescriptorExporter
    {
        public static string Export(List<Zone> zones)
        {
            var sb = new StringBuilder();

            foreach (var zone in zones)
            {
                sb.AppendLine("Zone")
                    .AppendLine("Color: #0011FF")
                    .AppendLine("Big Side: -1")
                    .AppendLine("Small Side: -1")
                    .AppendLine($"Total Cells: {zone.Cells.Count}");

                var polygon = PolygonUtils.ToGoogleCoordinates(zone.Boundaries);

                foreach (LatLngLiteral latLngLiteral in polygon)
                {
                    // Invariant culture keeps a dot as the decimal separator, so the comma between
                    // latitude and longitude is the only comma in any locale.
                    sb.AppendLine($"{latLngLiteral.Lat.ToString(CultureInfo.InvariantCulture)},{latLngLiteral.Lng.ToString(CultureInfo.InvariantCulture)}");
                }
            }

            // Numbering is 1-based and runs on across zones: two cells in the first zone and three
            // in the second are numbered 1 to 5. With no zones the output is only "Cells".
            var index = 1;
            sb.AppendLine("Cells");

            foreach (var zone in zones)
            {
                foreach (var cell in zone.Cells)
                {
                    sb.AppendLine(index.ToString());
                    index++;
                    var polygon = PolygonUtils.ToGoogleCoordinates(cell.Boundaries);
                    foreach (LatLngLiteral latLngLiteral in polygon)
                    {
                        sb.AppendLine($"{latLngLiteral.Lat.ToString(CultureInfo.InvariantCulture)},{latLngLiteral.Lng.ToString(CultureInfo.InvariantCulture)}");
                    }
                }
            }

            return sb.ToString();
        }
    }
}

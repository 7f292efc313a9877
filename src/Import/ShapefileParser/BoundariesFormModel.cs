/*
 * One boundary as an ordered list of latitude/longitude points.
 */
using GoogleMapsComponents.Maps;

namespace Zaldetor.Web.UI.Commons.Client.Import.ShapefileParser;

public class BoundariesFormModel
{
    public List<LatLngLiteral> Coordinates { get; set; } = new();
}

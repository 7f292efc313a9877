namespace Zaldetor.Model.Misc;

/// <summary>
/// A polygon as its GeoJSON coordinates: rings of [longitude, latitude] positions, the outer ring first.
/// </summary>
public class GeoPolygon
{
    public string Type { get; set; } = "Polygon";
    public List<List<List<double>>> Coordinates { get; set; } = new();
}

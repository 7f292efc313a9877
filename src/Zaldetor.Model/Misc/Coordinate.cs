/*
 * A latitude and longitude pair stored as doubles.
 */
namespace Zaldetor.Model.Misc;

public class Coordinate
{
    public double Latitude { get; set; }
    public double Longitude { get; set; }
}

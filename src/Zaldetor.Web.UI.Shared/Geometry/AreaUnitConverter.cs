/*
 * Converts between square metres, acres and hectares using fixed square-metre factors. Conversions
 * between acres and hectares pass through square metres.
 */
namespace Zaldetor.Web.UI.Shared.Geometry;

public static class AreaUnitConverter
{
    /// <summary>
    /// Exact square metres in one international acre.
    /// </summary>
    public const double SquareMetersPerAcre = 4046.8564224;
    public const double SquareMetersPerHectare = 10000;

    public static double SqmToAcre(this double sqm) => sqm / SquareMetersPerAcre;
    public static double SqmToHectare(this double sqm) => sqm / SquareMetersPerHectare;
    /// <summary>
    /// For example, 1 hectare gives 10000 / 4046.8564224, about 2.471 acres.
    /// </summary>
    public static double HectareToAcre(double hectare) => hectare * SquareMetersPerHectare / SquareMetersPerAcre;
    public static double AcreToHectare(double acre) => acre * SquareMetersPerAcre / SquareMetersPerHectare;
}

namespace Zaldetor.Web.UI.Shared.Geometry;

public static class AreaUnitConverter
{
    private const double SqmPerHectare = 10_000;
    private const double SqmPerAcre = 4_046.8564224;

    public static double SqmToHectare(double sqm) => sqm / SqmPerHectare;

    public static double SqmToAcre(double sqm) => sqm / SqmPerAcre;

    public static double HectareToAcre(double hectare) => hectare * SqmPerHectare / SqmPerAcre;

    public static double AcreToHectare(double acre) => acre * SqmPerAcre / SqmPerHectare;
}

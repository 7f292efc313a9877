/*
 * Converts kilograms to tonnes, rounded to the given decimal places.
 */
namespace Zaldetor.Web.UI.Commons.Client.Units;

public class WeightUnits
{
    public static double KgToTonne(double kg, int precision = 2)
    {
        return Math.Round(kg / 1000, precision);
    }
}

/*
 * Holds one double, Total30cm, which is 0 until set.
 */
namespace Zaldetor.Model.Measurements;

public class MeasurementResult
{
    public double Total30cm { get; set; }
}

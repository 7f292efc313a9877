/*
 * A measurement referenced by id alone, as listed in BaselineMeasurements.
 */
namespace Zaldetor.Model.Measurements;

public class MeasurementShort
{
    public string Id { get; set; }
}

/*
 * A named part of a measurement, with only an id and a name.
 */
namespace Zaldetor.Model.Measurements;

public class MeasurementPart
{
    public string Id { get; set; }
    public string Name { get; set; }
}

/*
 * A CosmosEntity subclass holding an area calculation's id, name and element fields.
 */
using Zaldetor.Model.Misc;

namespace Zaldetor.Model.AreaCalculations;

public class AreaCalculation : CosmosEntity
{
    public string Id { get; set; }
    public string Name { get; set; }
    public string Element { get; set; }
    public string ElementName { get; set; }
}

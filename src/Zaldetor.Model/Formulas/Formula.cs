/*
 * A named formula that inherits IsActive from CosmosEntity and stores both an Element value and
 * that element's name.
 */
using Zaldetor.Model.Misc;

namespace Zaldetor.Model.Formulas;

public class Formula : CosmosEntity
{
    public string Id { get; set; }
    public string Name { get; set; }
    public string Element { get; set; }
    public string ElementName { get; set; }
}

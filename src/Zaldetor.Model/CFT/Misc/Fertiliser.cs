/*
 * One fertiliser application: type, production, rate measure, int method and inhibition id, a date
 * string, custom ingredients and the rate quantity.
 */
namespace Zaldetor.Model.CFT.Misc;

public class Fertiliser
{
    public string type { get; set; }
    public string production { get; set; }
    public string rate_measure { get; set; }
    public int method { get; set; }
    public int inhibition_id { get; set; }
    public string application_date { get; set; }
    public CustomIngredients custom_ingredients { get; set; } = new();
    public Common application_rate { get; set; } = new();
}

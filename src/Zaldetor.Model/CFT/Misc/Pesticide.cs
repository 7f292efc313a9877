/*
 * One pesticide entry: int type, category and percentage rate, an application rate quantity, and
 * notes.
 */
namespace Zaldetor.Model.CFT.Misc;

public class Pesticide
{
    public int type_id { get; set; }
    public int category_id { get; set; }
    public int percentage_rate { get; set; }
    public Common application_rate { get; set; } = new();
    public string Notes { get; set; }
}

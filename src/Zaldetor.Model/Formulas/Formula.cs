namespace Zaldetor.Model.Formulas;

public class Formula
{
    public string Id { get; set; }
    public string Name { get; set; }
    public bool IsActive { get; set; }
}

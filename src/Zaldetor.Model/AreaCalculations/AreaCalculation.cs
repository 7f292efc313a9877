namespace Zaldetor.Model.AreaCalculations;

public class AreaCalculation
{
    public string Id { get; set; }
    public string Name { get; set; }
    public bool IsActive { get; set; }
}

namespace Zaldetor.Model.MinsUnit;

public class MinsUnit
{
    public string Id { get; set; }
    public string Name { get; set; }
    public bool IsActive { get; set; }
}

namespace Zaldetor.Model.CFT.Potatos;

public class PotatoGhg
{
    public string Id { get; set; }
    public string Status { get; set; }
    public PotatoData PotatoData { get; set; } = new();
    public PotatoResult PotatoResult { get; set; }
}

namespace Zaldetor.Model.CFT.Potatos;

public class PotatoData
{
}

namespace Zaldetor.Model.CFT.Rices;

public class RiceData
{
}

namespace Zaldetor.Model.CFT.Dairys;

public class DairyData
{
}

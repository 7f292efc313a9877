namespace Zaldetor.Model.CFT.Beefs;

public class BeefData
{
}

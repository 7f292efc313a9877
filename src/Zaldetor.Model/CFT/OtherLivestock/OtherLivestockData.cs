namespace Zaldetor.Model.CFT.OtherLivestock;

public class OtherLivestockData
{
}

namespace Zaldetor.Model.CFT.Crops;

public class CropData
{
}

namespace Zaldetor.Model.CFT.Crops;

public class CropGhg
{
    public string Id { get; set; }
    public string Status { get; set; }
    public CropData CropData { get; set; } = new();
    public CropResult CropResult { get; set; }
}

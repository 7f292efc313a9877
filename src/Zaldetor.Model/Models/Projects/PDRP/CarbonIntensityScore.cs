namespace Zaldetor.Model.Models.Projects.PDRP;

public class CarbonIntensityScore
{
    public string Id { get; set; }
    public string PdrpId { get; set; }
    public string ProductName { get; set; }
    public double ProductQuantity { get; set; }
}

/*
 * A product's baseline and project scores recorded against a PdrpId, with quantity, certificate, a
 * record stamp, and whether and by whom it was validated.
 */
namespace Zaldetor.Model.Models.Projects.PDRP;

public class CarbonIntensityScore
{
    public string Id { get; set; }
    public string PdrpId { get; set; }
    public string ProductName { get; set; }
    public double ProductQuantity { get; set; }
    public string Product { get; set; }
    public string Certificate { get; set; }
    public double BaselineScore { get; set; }
    public double ProjectScore { get; set; }
    public long RecordedAt { get; set; }
    public bool Validated { get; set; }
    public string Validator { get; set; }
}

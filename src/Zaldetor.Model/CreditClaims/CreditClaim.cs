namespace Zaldetor.Model.CreditClaims;

public class CreditClaim
{
    public string Id { get; set; }
    public string PartitionId { get; set; }
    public string ProjectId { get; set; }
    public string ProjectPeriodId { get; set; }
    public string Status { get; set; }
    public string Type { get; set; }
}

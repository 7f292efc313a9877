namespace Zaldetor.Model.CreditClaims.Communication;

public class AuditorCommunication
{
    public string Id { get; set; }
    public string ClaimId { get; set; }
    public string Status { get; set; }
    public long CreatedAt { get; set; }
    public long UpdatedAt { get; set; }
}

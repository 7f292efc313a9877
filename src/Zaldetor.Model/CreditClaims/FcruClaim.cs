/*
 * Carries only a PdrpId string, the same field name that CarbonIntensityScore and PDRPChangeRecord
 * use.
 */
namespace Zaldetor.Model.CreditClaims;

public class FcruClaim
{
    public string PdrpId { get; set; }
}

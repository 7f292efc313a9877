/*
 * Id and readable id of a claim, for embedding in other records.
 */
namespace Zaldetor.Model.CreditClaims;

public class CreditClaimShort
{
    public string Id { get; set; }
    public string ReadableId { get; set; }
}

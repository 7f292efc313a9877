/*
 * An unsent message with its last-edit stamp and attachment strings.
 */
namespace Zaldetor.Model.CreditClaims.Communication;

public class CommunicationDraft
{
    public string Message { get; set; }
    public long LastEdited { get; set; }
    public List<string> Attachements { get; set; } = new();
}

/*
 * One sent message in a thread, with sender and recipient ids, a send stamp, text and attachment
 * strings.
 */
namespace Zaldetor.Model.CreditClaims.Communication;

public class Message
{
    public string Id { get; set; }
    public string FromId { get; set; }
    public string ToId { get; set; }
    public long SentAt { get; set; }
    public string Text { get; set; }
    public List<string> Attachements { get; set; } = new();
}

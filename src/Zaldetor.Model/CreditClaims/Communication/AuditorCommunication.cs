/*
 * A message thread about one claim between an auditor and a program manager; the two Waiting flags
 * and the two drafts give each side its own pending state.
 */
using Zaldetor.Model.Users;

namespace Zaldetor.Model.CreditClaims.Communication;

public class AuditorCommunication
{
    public string Id { get; set; }
    public string ReadableId { get; set; }
    /// <summary>
    /// Only the claim's Id and ReadableId are kept here.
    /// </summary>
    public CreditClaimShort Claim { get; set; } = new();
    public string Type { get; set; }
    public string Classification { get; set; }
    public string Status { get; set; }
    public bool IsDraft { get; set; }
    public bool WaitingForAuditor { get; set; }
    public bool WaitingForProgramManager { get; set; }
    public UserShort Auditor { get; set; } = new();
    public UserShort ProgramManager { get; set; } = new();
    public List<Message> Messages { get; set; } = new();
    public CommunicationDraft AuditorDraft { get; set; } = new();
    public CommunicationDraft PmDraft { get; set; } = new();
    public long CreatedAt { get; set; }
    public long UpdatedAt { get; set; }
}

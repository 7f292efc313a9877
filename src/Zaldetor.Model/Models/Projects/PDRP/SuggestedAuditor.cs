/*
 * An auditor's id, name, email and phone kept together as one suggestion.
 */
namespace Zaldetor.Model.Models.Projects.PDRP;

public class SuggestedAuditor
{
    public string AuditorId { get; set; }
    public string AuditorName { get; set; }
    public string AuditorEmail { get; set; }
    public string AuditorPhone { get; set; }
}

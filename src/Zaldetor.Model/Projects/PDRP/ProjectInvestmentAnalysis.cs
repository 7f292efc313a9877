/*
 * Investment analysis section: the shared status and update time plus a list of form questions.
 */
using Zaldetor.Model.Projects.PIN;

namespace Zaldetor.Model.Projects.PDRP;

public class ProjectInvestmentAnalysis : CommonProjectInterestNoteEntity
{
    public List<FormQuestion> Questions { get; set; } = new();
}

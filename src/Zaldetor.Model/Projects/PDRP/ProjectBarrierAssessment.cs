/*
 * A summary text plus a list of barrier questions with their scenarios.
 */
using Zaldetor.Model.Projects.PIN;

namespace Zaldetor.Model.Projects.PDRP;

public class ProjectBarrierAssessment : CommonProjectInterestNoteEntity
{
    public string AssessmentSummary { get; set; }
    public List<BaselineAssessmentQuestion> Questions { get; set; } = new();
}

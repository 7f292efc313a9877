/*
 * Risk assessment section: a baseline scenario value plus four separate risk lists, for data
 * quality, human conditions, management and natural conditions, all created empty.
 */
using Zaldetor.Model.Projects.PIN;

namespace Zaldetor.Model.Projects.PDRP;

public class ProjectRiskAssessment : CommonProjectInterestNoteEntity
{
    public long BaselineScenario { get; set; }
    public List<ProjectRiskAssessmentQuestion> DataQuality { get; set; } = new();
    public List<ProjectRiskAssessmentQuestion> HumanCondition { get; set; } = new();
    public List<ProjectRiskAssessmentQuestion> ManagementRisk { get; set; } = new();
    public List<ProjectRiskAssessmentQuestion> NaturalCondition { get; set; } = new();
}

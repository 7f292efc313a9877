/*
 * One risk entry. Its description and mitigation each appear twice: as an editable text and as a
 * separate default text, so the two can differ.
 */
namespace Zaldetor.Model.Projects.PDRP;

public class ProjectRiskAssessmentQuestion
{
    public string Risk { get; set; }
    public string RiskDescription { get; set; }
    public string RiskDescriptionDefault { get; set; }
    public string RiskMitigationMeasure { get; set; }
    public string RiskMitigationMeasureDefault { get; set; }
}

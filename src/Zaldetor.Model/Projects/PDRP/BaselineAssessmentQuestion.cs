/*
 * One barrier with its baseline and alternative scenario answers, each paired with a default text.
 */
namespace Zaldetor.Model.Projects.PDRP;

public class BaselineAssessmentQuestion
{
    public string Barrier { get; set; }
    public string BaselineScenario { get; set; }
    public string BaselineScenarioDefault { get; set; }
    public string AlternativeScenario { get; set; }
    public string AlternativeScenarioDefault { get; set; }
}

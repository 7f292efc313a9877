/*
 * Baseline source and sink lists, grouped as controlled, affected and related, each a list of
 * titled question groups.
 */
using Zaldetor.Model.Projects.PIN;

namespace Zaldetor.Model.Projects.PDRP;

public class ProjectBaselineGhgSsr : CommonProjectInterestNoteEntity
{
    /// <summary>
    /// BaselineScenario is a long here, while BaselineAssessmentQuestion stores its scenarios as
    /// strings.
    /// </summary>
    public long BaselineScenario { get; set; }
    public List<ProjectBaselineGhgSsrBaseQuestion> ControlledSources { get; set; } = new();
    public List<ProjectBaselineGhgSsrBaseQuestion> ControlledSink { get; set; } = new();
    public List<ProjectBaselineGhgSsrBaseQuestion> AffectedSources { get; set; } = new();
    public List<ProjectBaselineGhgSsrBaseQuestion> AffectedSink { get; set; } = new();
    public List<ProjectBaselineGhgSsrBaseQuestion> RelatedSources { get; set; } = new();
}

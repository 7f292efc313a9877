/*
 * Code-behind for a risk question form component that takes an editability flag, an index and the
 * question model as parameters. It keeps a validator for the model and lets the user reset two
 * fields to their default text.
 */
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PDRP.Model;
using Microsoft.AspNetCore.Components;

namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.PDRP;
public partial class RiskAssessmentQuestionForm
{
    [Parameter]
    public bool IsEditable { get; set; } = true;
    [Parameter]
    public int? Index { get; set; } = null;
    [Parameter]
    public ProjectRiskAssessmentQuestionFormModel ProjectRiskAssessmentQuestion { get; set; } = new();
    private bool isOpen { get; set; } = true;
    /// <summary>
    /// Each component instance creates its own validator.
    /// </summary>
    private ProjectRiskAssessmentQuestionFormModel.ProjectRiskAssessmentQuestionFluentValidator riskFluentValidator = new();

    /// <summary>
    /// Overwrites the user's text with the default, and leaves the field null when the default is
    /// null.
    /// </summary>
    private void SetRiskDescriptionDefault()
    {
        ProjectRiskAssessmentQuestion.RiskDescription = ProjectRiskAssessmentQuestion.RiskDescriptionDefault;
    }

    private void SetRiskMitigationMeasureDefault()
    {
        ProjectRiskAssessmentQuestion.RiskMitigationMeasure = ProjectRiskAssessmentQuestion.RiskMitigationMeasureDefault;
    }
}

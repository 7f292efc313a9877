/*
 * Blazor component parameters for one titled group of risk questions: a list of question models,
 * an editable flag, a local open state, and one validator typed for the question model.
 */
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PDRP.Model;
using Microsoft.AspNetCore.Components;

namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.PDRP
{
    public partial class ProjectRiskAssessmentRiskForm : ComponentBase
    {
        [Parameter]
        public string Title { get; set; } = string.Empty;

        [Parameter]
        public bool IsEditable { get; set; } = true;

        [Parameter]
        public List<ProjectRiskAssessmentQuestionFormModel> ProjectRiskAssessmentQuestion { get; set; } = new(); 

        /// <summary>
        /// Not a parameter, so only this component changes it; it starts true.
        /// </summary>
        private bool isOpen { get; set; } = true;

        ProjectRiskAssessmentQuestionFormModel.ProjectRiskAssessmentQuestionFluentValidator riskFluentValidator = new();
    }
}

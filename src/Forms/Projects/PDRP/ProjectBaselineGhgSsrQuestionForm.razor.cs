/*
 * Code-behind for a question section that receives a title, an edit flag and a list of question
 * models as parameters, and keeps its own open state and one validator.
 */
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PDRP.Model;
using Microsoft.AspNetCore.Components;

namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.PDRP;

public partial class ProjectBaselineGhgSsrQuestionForm
{
    [Parameter] public string Title { get; set; } = string.Empty;
    [Parameter] public bool IsEditable { get; set; } = true;

    [Parameter]
    public List<ProjectBaselineGhgSsrBaseQuestionFormModel> ProjectBaselineGhgSsrQuestion { get; set; } = new List<ProjectBaselineGhgSsrBaseQuestionFormModel>();

    /// <summary>
    /// Starts true, and since it is private and not a parameter, a parent cannot set it.
    /// </summary>
    private bool isOpen { get; set; } = true;

    /// <summary>
    /// Built once per component instance, so each render reuses the same validator.
    /// </summary>
    private ProjectBaselineGhgSsrQuestionFormModel.ProjectBaselineGhgSsrQuestionFluentValidator questionFluentValidator =
        new ProjectBaselineGhgSsrQuestionFormModel.ProjectBaselineGhgSsrQuestionFluentValidator();
}

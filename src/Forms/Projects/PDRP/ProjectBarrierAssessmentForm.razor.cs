/*
 * Code-behind holding a barrier assessment form's parameters: an edit flag that defaults to true
 * and an input model that starts as a new instance.
 */
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PDRP.Model;
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.PDRP;

public partial class ProjectBarrierAssessmentForm
{
    [Parameter] public bool IsEditable { get; set; } = true;

    [Parameter]
    public ProjectBarrierAssessmentFormModel ProjectBarrierAssessmentInput { get; set; } = new();

    /// <summary>
    /// One validator instance is created with the component and kept for its lifetime.
    /// </summary>
    BaselineAssessmentQuestionFormModel.BaselineAssessmentQuestionFluentValidator assessmentFluentValidator = new();
}

/*
 * Blazor component parameters for a risk assessment form: an editable flag (default true) and an
 * input model (default a new empty model) for when the parent supplies neither.
 */
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PDRP.Model;
using Microsoft.AspNetCore.Components;

namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.PDRP
{
    public partial class ProjectRiskAssessmentForm : ComponentBase
    {
        [Parameter]
        public bool IsEditable { get; set; } = true;

        [Parameter]
        public ProjectRiskAssessmentFormModel ProjectRiskAssessmentInput { get; set; } = new();



    }
}

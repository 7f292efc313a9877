/*
 * Code-behind for a Blazor form component that takes an editable flag and an input model from its
 * parent and keeps one validator for that form.
 */
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PDRP.Model;
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.PDRP
{
    public partial class ProjectRelationWithRegenerativeAgForm : ComponentBase
    {
        [Parameter]
        public bool IsEditable { get; set; } = true;

        [Parameter]
        public ProjectRelationWithRegenerativeAgFormModel ProjectRelationWithRegenerativeAgInput { get; set; } = new();

        /// <summary>
        /// Created once per component instance, so every render reuses the same validator object.
        /// </summary>
        FormQuestionFormModel.ProjectRelationWithRegenerativeAgFormQuestionFluentValidator formQuestionFluentValidator = new();
    }
}

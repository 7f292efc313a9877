/*
 * Code-behind for the GHG SSR form: the markup gives each question its own MudForm with a Yes/No
 * radio pair bound to Included, then binds one shared Justification field. Both are locked when
 * IsEditable is false.
 */
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PDRP.Model;
using Zaldetor.Web.UI.Commons.Client.Shared;
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.PDRP
{
    public partial class ProjectGhgSsrForMonitoringForm : ComponentBase
    {
        [Parameter]
        public bool IsEditable { get; set; } = true;
        [Parameter]
        public ProjectGhgSsrForMonitoringFormModel ProjectGhgSsrForMonitoringInput { get; set; } = new();
        /// <summary>
        /// One instance validates every question's MudForm through ValidateValue.
        /// </summary>
        private ProjectGhgSsrForMonitoringQuestionFormModel.ProjectGhgSsrForMonitoringQuestionFluentValidator formQuestionFluentValidator = new();
    }
}

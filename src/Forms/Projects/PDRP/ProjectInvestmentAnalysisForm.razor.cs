/*
 * Code-behind for the investment analysis form: the markup gives each question its own MudForm
 * with a Response text field. The field is read-only and stops auto-growing when IsEditable is
 * false.
 */
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PDRP.Model;
using Zaldetor.Web.UI.Commons.Client.Shared;
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.PDRP
{
    public partial class ProjectInvestmentAnalysisForm : ComponentBase
    {
        [Parameter]
        public bool IsEditable { get; set; } = true;
        [Parameter]
        public ProjectInvestmentAnalysisFormModel ProjectInvestmentAnalysisInput { get; set; } = new();
        /// <summary>
        /// One instance validates every question's MudForm through ValidateValue.
        /// </summary>
        private FormQuestionFormModel.ProjectInvestmentAnalysisFormQuestionFluentValidator
            formQuestionFluentValidator = new();
    }
}

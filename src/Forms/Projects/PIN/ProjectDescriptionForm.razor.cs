/*
 * Holds the parameters for the project description markup, which binds its fields two-way to
 * ProjectDescriptionInput and gives each Ghg entry its own validated form whose text field appears
 * once ticked.
 */
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Model;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using MudBlazor;

namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN
{
    public partial class ProjectDescriptionForm
    {
        [Parameter] public string Status { get; set; } = string.Empty;
        /// <summary>
        /// When false, every text field and checkbox becomes read-only.
        /// </summary>
        [Parameter] public bool IsEditable { get; set; } = true;
        [Parameter] public string Title { get; set; } = string.Empty;
        [Parameter]public bool IsClearable { get; set; } = true;

        [Parameter] public ProjectDescriptionFormModel ProjectDescriptionInput { get; set; } = new ProjectDescriptionFormModel();

        private MudForm form = new MudForm();
        SelectModel.SelectModelValidator selectModelFluentValidator = new SelectModel.SelectModelValidator();
    }
}

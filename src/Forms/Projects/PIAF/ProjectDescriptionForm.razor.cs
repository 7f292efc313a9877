/*
 * Backs a MudBlazor project description form: callers pass a status, editable and clearable flags
 * and the model being edited, while the component keeps its own MudForm instance and a
 * select-field validator.
 */
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIAF.Model;
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Model;
using Microsoft.AspNetCore.Components;
using MudBlazor;
using System.Linq.Expressions;
using ProjectDescriptionFormModel = Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIAF.Model.ProjectDescriptionFormModel;

namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIAF;

public partial class ProjectDescriptionForm : ComponentBase
{
    [Parameter]
    public string Status { get; set; } = string.Empty;

    [Parameter]
    public bool IsEditable { get; set; } = true;

    [Parameter]
    public bool IsClearable { get; set; } = true;

    /// <summary>
    /// The default new model keeps the parameter non-null when a caller binds none.
    /// </summary>
    [Parameter]
    public ProjectDescriptionFormModel ProjectDescriptionInput { get; set; } = new();

    private MudForm form = new();
    private SelectModel.SelectModelValidator selectModelFluentValidator = new();
}

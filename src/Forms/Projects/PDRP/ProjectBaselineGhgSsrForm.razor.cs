/*
 * Code-behind exposing two parameters: an edit flag that defaults to true and a GHG SSR input
 * model that starts as a new instance.
 */
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PDRP.Model;
using Microsoft.AspNetCore.Components;

namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.PDRP;

public partial class ProjectBaselineGhgSsrForm
{
    [Parameter] public bool IsEditable { get; set; } = true;

    [Parameter]
    public ProjectBaselineGhgSsrFormModel ProjectBaselineGhgSsrInput { get; set; } = new();
}

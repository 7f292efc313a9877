/*
 * Supplies parameters and helpers to markup that binds a region profile model and validates each
 * question response in its own form.
 */
using Microsoft.AspNetCore.Components;
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PDRP.Model;
using static Zaldetor.Web.UI.Commons.Client.Forms.Projects.PDRP.Model.FormQuestionFormModel;

namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.PDRP;

public partial class ProjectRegionFarmAgProfileForm : ComponentBase
{
	[Parameter]
	public bool IsEditable { get; set; } = true;

	[Parameter]
	public ProjectRegionFarmAgProfileFormModel ProjectRegionFarmAgProfileInput { get; set; } = new ProjectRegionFarmAgProfileFormModel();

	/// <summary>
	/// When set, appended to element ids, so 2 gives "region_2_input".
	/// </summary>
	[Parameter]
	public int? Index { get; set; }

	/// <summary>
	/// A question "Soil pH" gives "Enter soil ph".
	/// </summary>
	private string GetPlaceholder(string value)
	{
		return "Enter " + value.ToLower();
	}

	private ProjectRegionFarmAgProfileFormQuestionFluentValidator formQuestionFluentValidator = new ProjectRegionFarmAgProfileFormQuestionFluentValidator();
}
